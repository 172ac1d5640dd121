/*
 * Tests three SaveData helpers on real temporary files and strings: writing bytes, reading text
 * with its NUL characters dropped, and stripping the hidden-string texts before their length is
 * counted.
 */
using System.IO;
using System.Linq;
using Xunit;
using static KPSTConverter.Tests.Helpers;

namespace KPSTConverter.Tests
{
	public class FileHelperTests
	{
		[Fact]
		public void ByteArrayToFileWritesOrReplacesAndFailsInAMissingFolder()
		{
			string path = TempFile("bytes.bin");
			SaveData form = new SaveData();
			Assert.True(form.ByteArrayToFile(path, new byte[] { 1, 2, 3 }));
			Assert.True(form.ByteArrayToFile(path, new byte[] { 4 }));
			Assert.Equal(new byte[] { 4 }, File.ReadAllBytes(path));
			// TempFile never creates a folder named missing, so the write must fail and return
			// false rather than throw.
			Assert.False(form.ByteArrayToFile(Path.Combine(TempFile("missing"), "bytes.bin"), new byte[] { 1 }));
		}

		[Fact]
		public void ReadFileWithoutNullsDropsNulsAndReadsAnEmptyFileAsEmpty()
		{
			string path = TempFile("nuls.txt");
			File.WriteAllText(path, "a\0b\u00e9\0c");
			// A null form works here only because ReadFileWithoutNulls is static.
			Assert.Equal("ab\u00e9c", (string)Call(null, "ReadFileWithoutNulls", path));
			File.WriteAllText(path, "");
			Assert.Equal("", (string)Call(null, "ReadFileWithoutNulls", path));
		}

		[Fact]
		public void RemoveSpecialCharactersStripsEachHiddenStringAndNullHasNoLength()
		{
			SaveData form = new SaveData();
			int[] ids = { 6382, 874, 900, 3356, 954, 30820, 30826, 30832, 16 };
			// With the stub table, H(16) is "16", so that piece reads x16y16 and must come out as
			// xy.
			string text = string.Concat(ids.Select(id => "x" + H(id) + "y" + H(id)));
			string stripped = (string)Call(form, "RemoveSpecialCharacters", text);
			Assert.Equal(string.Concat(ids.Select(id => "xy")), stripped);
			Assert.Equal(stripped.Length, Call(form, "GetTextLength", stripped));
			Assert.Equal(0, Call(form, "GetTextLength", (string)null));
		}
	}
}
