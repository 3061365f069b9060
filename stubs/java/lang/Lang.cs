// Stands in for java.lang (Integer, Long, Math, Runnable, Runtime, String, System, Thread) over .NET.
using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace java.lang
{
	public class JInteger
	{
		private readonly int value_;

		public JInteger(int v)
		{
			value_ = v;
		}

		public int IntValue()
		{
			return value_;
		}

		// Integer.parseInt: FormatException on anything but an integer
		public static int ParseInt(string s)
		{
			return int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public class JLong
	{
		public static long ParseLong(string s)
		{
			return long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}

	public class JMath
	{
		// Java abs: no overflow check
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}

		public static long Abs(long v)
		{
			return v < 0 ? -v : v;
		}

		public static float Abs(float v)
		{
			return Math.Abs(v);
		}

		public static double Sin(double a)
		{
			return Math.Sin(a);
		}

		public static double Sqrt(double a)
		{
			return Math.Sqrt(a);
		}
	}

	public interface JRunnable
	{
		void Run();
	}

	public class JRuntime
	{
		private static readonly JRuntime instance_ = new JRuntime();

		public static JRuntime GetRuntime()
		{
			return instance_;
		}

		public long FreeMemory()
		{
			return Math.Max(0, GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false));
		}
	}

	public class JString
	{
		// new String(bytes): the data files are UTF-8
		public static string New(byte[] b)
		{
			return Encoding.UTF8.GetString(b).TrimStart('\uFEFF');
		}

		public static string New(string s)
		{
			return s;
		}

		public static string ValueOf(long v)
		{
			return v.ToString(CultureInfo.InvariantCulture);
		}

		public static string ValueOf(string s)
		{
			return s == null ? "null" : s;
		}
	}

	public class JSystem
	{
		public static void Arraycopy(Array src, int srcPos, Array dest, int destPos, int length)
		{
			Array.Copy(src, srcPos, dest, destPos, length);
		}

		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		public static void Gc()
		{
			GC.Collect();
		}
	}

	public class JThread
	{
		private readonly Thread thread_;

		public JThread(JRunnable r)
		{
			thread_ = new Thread(r.Run);
			thread_.IsBackground = true;
		}

		public void Start()
		{
			thread_.Start();
		}

		public static void Sleep(int ms)
		{
			Thread.Sleep(ms);
		}
	}

	// Java String methods on System.String
	public static class StringEx
	{
		private static Encoding sjis_;

		public static int Length(this string s)
		{
			return s.Length;
		}

		public static char CharAt(this string s, int i)
		{
			return s[i];
		}

		// substring(begin, end)
		public static string SubstringJ(this string s, int begin, int end)
		{
			return s.Substring(begin, end - begin);
		}

		// pads with c to len characters: on the left (right-aligned) unless left is false
		public static string FormatString(this string s, int len, char c, bool left = true)
		{
			return left ? s.PadLeft(len, c) : s.PadRight(len, c);
		}

		// getBytes() in the handset's encoding (Shift_JIS)
		public static byte[] GetBytes(string s)
		{
			if(sjis_ == null)
			{
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				sjis_ = Encoding.GetEncoding(932);
			}
			return sjis_.GetBytes(s);
		}
	}
}
