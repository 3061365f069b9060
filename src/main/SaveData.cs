using System.IO;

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

		public byte[] ToBytes()
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write(ints.Length);
			foreach(int v in ints) w.Write(v);
			w.Write(lngs.Length);
			foreach(long v in lngs) w.Write(v);
			w.Write(strs.Length);
			foreach(string s in strs) w.Write(s ?? string.Empty);
			w.Flush();
			return m.ToArray();
		}

		// 読み込む(数が違えば重なる分だけ)。空のレコードならfalse
		public bool Load(byte[] data)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(data));
			int n = r.ReadInt32();
			if(n <= 0)
			{
				return false;
			}
			for(int i = 0; i < n; i++)
			{
				int v = r.ReadInt32();
				if(i < ints.Length) ints[i] = v;
			}
			n = r.ReadInt32();
			for(int i = 0; i < n; i++)
			{
				long v = r.ReadInt64();
				if(i < lngs.Length) lngs[i] = v;
			}
			n = r.ReadInt32();
			for(int i = 0; i < n; i++)
			{
				string v = r.ReadString();
				if(i < strs.Length) strs[i] = v;
			}
			return true;
		}
	}
}
