using kairo.unity.util;
using InputStream = java.io.InputStream;
using OutputStream = java.io.OutputStream;

namespace main
{
	// セーブレコード(AppData.sysSave_ = システム, AppData.save_ = ゲーム)
	public class SaveData
	{
		public int[] ints;
		public long[] lngs;
		public string[] strs;

		public SaveData(int intNum, int lngNum, int strNum)
		{
			ints = new int[intNum];
			lngs = new long[lngNum];
			strs = new string[strNum];
			for(int i = 0; i < strNum; i++)
			{
				strs[i] = string.Empty;
			}
		}

		public void Write(OutputStream os)
		{
			StreamUtil.WriteInt(os, ints.Length);
			foreach(int v in ints) StreamUtil.WriteInt(os, v);
			StreamUtil.WriteInt(os, lngs.Length);
			foreach(long v in lngs)
			{
				StreamUtil.WriteInt(os, (int)(v >> 32));
				StreamUtil.WriteInt(os, (int)v);
			}
			StreamUtil.WriteInt(os, strs.Length);
			foreach(string s in strs) StreamUtil.WriteString(os, s ?? string.Empty);
		}

		// 読み込む(数が違えば重なる分だけ)。空のレコードならfalse
		public bool Read(InputStream s)
		{
			int n = StreamUtil.ReadInt(s);
			if(n <= 0)
			{
				return false;
			}
			for(int i = 0; i < n; i++)
			{
				int v = StreamUtil.ReadInt(s);
				if(i < ints.Length) ints[i] = v;
			}
			n = StreamUtil.ReadInt(s);
			for(int i = 0; i < n; i++)
			{
				long v = ((long)StreamUtil.ReadInt(s) << 32) | (uint)StreamUtil.ReadInt(s);
				if(i < lngs.Length) lngs[i] = v;
			}
			n = StreamUtil.ReadInt(s);
			for(int i = 0; i < n; i++)
			{
				string v = StreamUtil.ReadString(s);
				if(i < strs.Length) strs[i] = v;
			}
			return true;
		}

		public bool Load(byte[] data)
		{
			return Read(new java.io.ByteArrayInputStream(data));
		}
	}
}
