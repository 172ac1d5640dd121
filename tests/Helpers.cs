using System.IO;
using System.Reflection;
using b5QTE1fsxBsMZH7r5a;
using Xunit;

// Windows Forms wants its forms on one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KPSTConverter.Tests
{
	static class Helpers
	{
		public static string H(int id)
		{
			return jcb9prKQcG6ML63nqj.XKPIAQKTRX(id);
		}

		// A fresh path in the tests' own temporary folder.
		public static string TempFile(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "kpst-tests");
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, name);
			File.Delete(path);
			return path;
		}

		public static object Call(SaveData form, string method, params object[] args)
		{
			return typeof(SaveData).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(form, args);
		}

		public static T Field<T>(SaveData form, string name)
		{
			return (T)typeof(SaveData).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}
	}
}
