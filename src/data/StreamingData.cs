using kairo.unity.io;
using kairo.unity.util;

namespace data
{
	// 禁止ワード(データjarの banwords.txt、初回に読む)
	public class StreamingData
	{
		private static StreamingData instance_;
		private string[] banWords_;

		public static StreamingData GetInstance()
		{
			if(instance_ == null)
			{
				instance_ = new StreamingData();
			}
			return instance_;
		}

		public bool CheckIfHaveBanWord(string text)
		{
			if(banWords_ == null)
			{
				JarInflater jar = new JarInflater(RecordStore.ReadRecord(1, 8));
				try
				{
					banWords_ = StringUtil.LoadStringArray(jar, "banwords.txt");
				}
				finally
				{
					jar.Close();
				}
			}
			foreach(string w in banWords_)
			{
				string word = w.Trim();
				if(word.Length > 0 && text.Contains(word))
				{
					return true;
				}
			}
			return false;
		}
	}
}
