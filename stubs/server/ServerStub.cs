// Stands in for the game's web server (cgi/php requests): a local key/value store, no network.
using System.Collections.Generic;
using System.Text;

namespace kairo.unity.io
{
	public static class ServerStub
	{
		public static readonly Dictionary<string, string> values_ = new Dictionary<string, string>();
		// every request, "cgi body"
		public static readonly List<string> sent_ = new List<string>();

		// GAME_SERVER="key=value;..." sets values before the first request
		static ServerStub()
		{
			string init = System.Environment.GetEnvironmentVariable("GAME_SERVER");
			if(init != null)
			{
				Post("init", init.Replace(';', '\n'));
			}
		}

		// body lines "key=value" store a value, lines "key" ask for one; the reply has one line per asked key
		public static string Post(string cgi, string body)
		{
			lock(values_)
			{
				sent_.Add(cgi + " " + body);
				StringBuilder reply = new StringBuilder();
				foreach(string line in body.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if(eq >= 0)
					{
						values_[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
					else
					{
						string v;
						values_.TryGetValue(line, out v);
						reply.Append(v).Append('\n');
					}
				}
				return reply.ToString();
			}
		}
	}
}
