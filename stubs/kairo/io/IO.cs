// Stands in for the framework's storage (kairo.unity.io: Http errors, JarInflater, RecordStore, Storage) over local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using java.io;

namespace kairo.unity.io
{
	// no network is opened, so there is never an http error
	public class Http
	{
		public static int GetErrorCode()
		{
			return 0;
		}

		public static string GetErrorText()
		{
			return null;
		}
	}

	// a jar (zip) held in memory
	public class JarInflater
	{
		private readonly ZipArchive zip_;

		public JarInflater(byte[] data)
		{
			zip_ = new ZipArchive(new MemoryStream(data, false), ZipArchiveMode.Read);
		}

		public InputStream GetInputStream(string name)
		{
			ZipArchiveEntry e = zip_.GetEntry(name);
			if(e == null)
			{
				throw new FileNotFoundException("jar entry " + name);
			}
			MemoryStream m = new MemoryStream();
			using(Stream s = e.Open())
			{
				s.CopyTo(m);
			}
			m.Position = 0;
			return new InputStream(m);
		}

		public void Close()
		{
			zip_.Dispose();
		}
	}

	// files beside the program
	public class Storage
	{
		public static byte[] Read(int type, bool b, string name)
		{
			return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "res", name));
		}
	}

	// Store N (records 1..n) lives in <save dir>/rsN.dat (save dir = GAME_SAVE_DIR, default save/);
	// a store without a save file reads its records from res/rsN/<record>.dat beside the program.
	public class RecordStore
	{
		private static readonly object lock_ = new object();
		private readonly string path_;
		private readonly List<byte[]> records_ = new List<byte[]>();
		private bool changed_;

		private RecordStore(int id)
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			path_ = Path.Combine(Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir), "rs" + id + ".dat");
			lock(lock_)
			{
				Load(id);
			}
		}

		private void Load(int id)
		{
			if(File.Exists(path_))
			{
				using(BinaryReader r = new BinaryReader(File.OpenRead(path_)))
				{
					for(int n = r.ReadInt32(); n > 0; n--)
					{
						int len = r.ReadInt32();
						records_.Add(len < 0 ? null : r.ReadBytes(len));
					}
				}
				return;
			}
			string res = Path.Combine(AppContext.BaseDirectory, "res", "rs" + id);
			if(Directory.Exists(res))
			{
				foreach(string f in Directory.GetFiles(res, "*.dat"))
				{
					int n;
					if(int.TryParse(Path.GetFileNameWithoutExtension(f), out n) && n > 0)
					{
						while(records_.Count < n) records_.Add(null);
						records_[n - 1] = File.ReadAllBytes(f);
					}
				}
			}
		}

		public static void CreateRecordStore()
		{
		}

		// opens store N, creating it empty when it does not exist
		public static RecordStore OpenRecordStore(int id)
		{
			return new RecordStore(id);
		}

		public static byte[] ReadRecord(int store, int id)
		{
			return new RecordStore(store).ReadRecord(id);
		}

		// replaces record id (the store grows to hold it) and saves the store
		public static void WriteRecord(int store, int id, byte[] data)
		{
			RecordStore rs = new RecordStore(store);
			while(rs.records_.Count < id) rs.records_.Add(null);
			rs.records_[id - 1] = (byte[])data.Clone();
			rs.changed_ = true;
			rs.CloseRecordStore();
		}

		public byte[] ReadRecord(int id)
		{
			if(id < 1 || id > records_.Count)
			{
				throw new IOException("no record " + id + " in " + path_);
			}
			byte[] b = records_[id - 1];
			return b == null ? null : (byte[])b.Clone();
		}

		public int GetNumRecords()
		{
			return records_.Count;
		}

		// a record of size zero bytes
		public void AddRecord(int size)
		{
			records_.Add(new byte[size]);
			changed_ = true;
		}

		public void AddRecord(byte[] data)
		{
			records_.Add((byte[])data.Clone());
			changed_ = true;
		}

		public void RemoveLastRecord()
		{
			records_.RemoveAt(records_.Count - 1);
			changed_ = true;
		}

		// writes the save file if the store changed
		public void CloseRecordStore()
		{
			if(!changed_)
			{
				return;
			}
			lock(lock_)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path_));
				using(BinaryWriter w = new BinaryWriter(File.Create(path_)))
				{
					w.Write(records_.Count);
					foreach(byte[] b in records_)
					{
						w.Write(b == null ? -1 : b.Length);
						if(b != null) w.Write(b);
					}
				}
			}
			changed_ = false;
		}
	}
}
