// Stands in for the framework's helpers (kairo.unity.util): bits, lists, language, log, secure values, streams, strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using java.io;
using java.lang;
using kairo.unity.io;
using kairo.unity.m3d4.util3d;

namespace kairo.unity.util
{
	public class BitUtil
	{
		public static bool Check(long v, long mask)
		{
			return (v & mask) != 0;
		}

		public static int On(int v, int mask)
		{
			return v | mask;
		}

		public static int Off(int v, int mask)
		{
			return v & ~mask;
		}
	}

	public class FastVector<T> : java.util.Vector<T>
	{
		public void Add(T o)
		{
			AddElement(o);
		}

		public bool Contains(T o)
		{
			return IndexOf(o) >= 0;
		}

		// empties the list (the original kept its capacity)
		public void RemoveAllElementsKeep()
		{
			RemoveAllElements();
		}
	}

	// the game runs in Japanese; a keyed text (such as 個_E0007) takes its text from the game's table res/lang.txt
	// (a line: key, tab, text); any other text is shown as it is
	public class Language
	{
		private static Dictionary<string, string> table_;

		public static string GetLanguageCode()
		{
			return "ja";
		}

		public static bool Japanese()
		{
			return true;
		}

		public static bool English()
		{
			return false;
		}

		public static string TranslateText(string text, bool b)
		{
			if(table_ == null)
			{
				table_ = new Dictionary<string, string>();
				foreach(string line in Encoding.UTF8.GetString(Storage.Read(0, false, "lang.txt")).Split('\n'))
				{
					string[] kv = line.TrimEnd('\r').Split('\t');
					if(kv.Length == 2) table_[kv[0]] = kv[1];
				}
			}
			string t;
			return text != null && table_.TryGetValue(text, out t) ? t : text;
		}

		public static string LT(string text, string arg)
		{
			return StringUtil.Replace(TranslateText(text, true), arg);
		}
	}

	// debug log, on standard error (standard output carries the device's answers)
	public class Log
	{
		public static void Info(string s)
		{
			System.Console.Error.WriteLine(s);
		}

		public static void Info(Exception e)
		{
			System.Console.Error.WriteLine(e);
		}

		public static void Info(string s, Exception e)
		{
			System.Console.Error.WriteLine(e == null ? s : s + " " + e);
		}
	}

	public class SecureInt
	{
		private readonly int value_;

		public SecureInt()
		{
		}

		public SecureInt(int v)
		{
			value_ = v;
		}

		public int Get()
		{
			return value_;
		}
	}

	public class SecureString
	{
		private readonly string value_;

		public SecureString(string s)
		{
			value_ = s;
		}

		public string Get()
		{
			return value_;
		}

		public int Length()
		{
			return value_.Length;
		}

		public int IndexOf(char c)
		{
			return value_.IndexOf(c);
		}

		public bool StartsWith(string s)
		{
			return value_.StartsWith(s, StringComparison.Ordinal);
		}

		public static string ToString(SecureString s)
		{
			return s == null ? null : s.value_;
		}

		public override string ToString()
		{
			return value_;
		}

		public override bool Equals(object o)
		{
			SecureString s = o as SecureString;
			return s != null ? s.value_ == value_ : o is string && (string)o == value_;
		}

		public override int GetHashCode()
		{
			return value_ == null ? 0 : value_.GetHashCode();
		}
	}

	// (de)serialisation as Java's DataInput/DataOutputStream: big-endian, strings as writeUTF
	public class StreamUtil
	{
		// the rest of the stream
		public static byte[] Read(InputStream s)
		{
			MemoryStream m = new MemoryStream();
			s.stream_.CopyTo(m);
			return m.ToArray();
		}

		public static bool ReadBoolean(InputStream s)
		{
			return s.ReadBytes(1)[0] != 0;
		}

		public static sbyte ReadByte(InputStream s)
		{
			return (sbyte)s.ReadBytes(1)[0];
		}

		public static int ReadShort(InputStream s)
		{
			byte[] b = s.ReadBytes(2);
			return (short)((b[0] << 8) | b[1]);
		}

		public static int ReadInt(InputStream s)
		{
			byte[] b = s.ReadBytes(4);
			return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
		}

		public static string ReadString(InputStream s)
		{
			return Encoding.UTF8.GetString(s.ReadBytes(ReadShort(s) & 0xFFFF));
		}

		public static Vector3D ReadVector3D(InputStream s)
		{
			Vector3D v = new Vector3D();
			v.x_ = BitConverter.Int32BitsToSingle(ReadInt(s));
			v.y_ = BitConverter.Int32BitsToSingle(ReadInt(s));
			v.z_ = BitConverter.Int32BitsToSingle(ReadInt(s));
			return v;
		}

		public static void Write(OutputStream os, byte[] b)
		{
			os.stream_.Write(b, 0, b.Length);
		}

		public static void WriteBoolean(OutputStream os, bool v)
		{
			os.stream_.WriteByte((byte)(v ? 1 : 0));
		}

		public static void WriteByte(OutputStream os, int v)
		{
			os.stream_.WriteByte((byte)v);
		}

		public static void WriteShort(OutputStream os, int v)
		{
			os.stream_.WriteByte((byte)(v >> 8));
			os.stream_.WriteByte((byte)v);
		}

		public static void WriteInt(OutputStream os, int v)
		{
			WriteShort(os, v >> 16);
			WriteShort(os, v);
		}

		public static void WriteString(OutputStream os, string v)
		{
			byte[] b = Encoding.UTF8.GetBytes(v);
			WriteShort(os, b.Length);
			Write(os, b);
		}

		public static void WriteVector3D(OutputStream os, Vector3D v)
		{
			WriteInt(os, BitConverter.SingleToInt32Bits(v.x_));
			WriteInt(os, BitConverter.SingleToInt32Bits(v.y_));
			WriteInt(os, BitConverter.SingleToInt32Bits(v.z_));
		}
	}

	public class StringUtil
	{
		// every piece, empty ones too
		public static string[] Split(string s, string sep)
		{
			return s.Split(sep, StringSplitOptions.None);
		}

		// "" gives no numbers
		public static int[] SplitIntegers(string s, string sep)
		{
			if(s.Length == 0)
			{
				return new int[0];
			}
			string[] ss = Split(s, sep);
			int[] v = new int[ss.Length];
			for(int i = 0; i < ss.Length; i++)
			{
				v[i] = JInteger.ParseInt(ss[i]);
			}
			return v;
		}

		public static string Replace(string s, string oldStr, string newStr)
		{
			return s.Replace(oldStr, newStr, StringComparison.Ordinal);
		}

		// "<0>", "<1>"... become the tab-separated pieces of args
		public static string Replace(string s, string args)
		{
			if(s == null || args == null)
			{
				return s;
			}
			string[] a = args.Split('\t');
			for(int i = 0; i < a.Length; i++)
			{
				s = s.Replace("<" + i + ">", a[i], StringComparison.Ordinal);
			}
			return s;
		}

		public static string FormatString(string s, int len, char c = ' ')
		{
			return s.FormatString(len, c);
		}

		// the entry's lines, blank lines left out
		public static string[] LoadStringArray(JarInflater jar, string name)
		{
			InputStream s = jar.GetInputStream(name);
			List<string> lines = new List<string>();
			foreach(string l in JString.New(StreamUtil.Read(s)).Split('\n'))
			{
				string t = l.TrimEnd('\r');
				if(t.Trim().Length > 0) lines.Add(t);
			}
			s.Close();
			return lines.ToArray();
		}
	}
}
