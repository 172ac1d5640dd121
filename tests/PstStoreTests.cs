/*
 * Tests SaveData's PST handling against the stub store, whose file holds the display name on its
 * first line and then one line per folder: the path, a tab, then the class. Some tests fill the
 * window's private controls and press Save. Others call CreatePST, AddFolder and initFolder
 * directly and then call ReleaseStore before the file is read back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static KPSTConverter.Tests.Helpers;

namespace KPSTConverter.Tests
{
	public class PstStoreTests
	{
		static readonly char Sep = Path.DirectorySeparatorChar;

		static string[] StandardFolders()
		{
			// These are the seven standard folders in the order of the stub's StandardIpmFolder
			// values, each with the class the stub maps that kind to.
			return new[] { H(8484) + "\tIPF.Appointment", H(8412) + "\tIPF.Contact", H(8650) + "\tIPF.Journal", H(8360) + "\tIPF.Note", H(31028) + "\tIPF.Note", H(8272) + "\tIPF.Note", H(8396) + "\tIPF.StickyNote" };
		}

		// Fills the window's text boxes, presses Save and reads the store file back.
		static string[] Save(string path, string storeName)
		{
			using (SaveData form = new SaveData())
			{
				// PerformClick does nothing on a button that cannot be selected, and a form that
				// is never shown leaves its button invisible.
				form.Show();
				Field<TextBox>(form, "pstPathTextBox").Text = path;
				Field<TextBox>(form, "storeNameTextBox").Text = storeName;
				Field<Button>(form, "saveButton").PerformClick();
			}
			// The file is read only after the form is disposed, so the store has been released.
			return File.ReadAllLines(path);
		}

		[Fact]
		public void SaveCreatesANamedStoreWithTheStandardFolders()
		{
			Assert.Equal(new[] { "Mail" }.Concat(StandardFolders()), Save(TempFile("new.pst"), "Mail"));
		}

		[Fact]
		public void CreatePSTTakesTheDisplayNameOnlyWhenTheBoxIsChecked()
		{
			string given = TempFile("given.pst"), shown = TempFile("shown.pst");
			using (SaveData form = new SaveData())
			{
				form.Show();
				Field<TextBox>(form, "pstPathTextBox").Text = TempFile("display.pst");
				Field<TextBox>(form, "storeNameTextBox").Text = "Display";
				Field<Button>(form, "saveButton").PerformClick();
				// With the box unchecked, CreatePST keeps the name it is given and ignores the
				// text box.
				form.CreatePST(given, "Given");
				// Each store is released before the next one is created on the same form.
				form.ReleaseStore();
				Field<CheckBox>(form, "HNUNL3Y7QE").Checked = true;
				form.CreatePST(shown, "Given");
				form.ReleaseStore();
			}
			Assert.Equal("Given", File.ReadLines(given).First());
			Assert.Equal("Display", File.ReadLines(shown).First());
		}

		[Fact]
		public void SaveAgainOpensTheStoreWithoutDoublingFolders()
		{
			string path = TempFile("again.pst");
			Save(path, "Mail");
			// The second save reopens the existing file: the name line is replaced and the seven
			// standard folders are not added again.
			Assert.Equal(new[] { "Renamed" }.Concat(StandardFolders()), Save(path, "Renamed"));
		}

		[Fact]
		public void SaveWithAnEmptyNameAddsNoFolders()
		{
			// An empty store name writes only the empty name line and no standard folders.
			Assert.Equal(new[] { "" }, Save(TempFile("unnamed.pst"), ""));
		}

		[Fact]
		public void AddFolderTypesOnlyTheFoldersItCreates()
		{
			string path = TempFile("addfolder.pst");
			SaveData form = new SaveData();
			form.CreatePST(path, "Mail");
			// Each alias spelling and the type it is folded into.
			int[,] aliases = { { 10350, 8504 }, { 8890, 8504 }, { 10376, 10396 }, { 8986, 10396 }, { 8754, 8766 }, { 8974, 8766 }, { 8572, 8586 }, { 10448, 8586 }, { 10460, 8432 }, { 8872, 8432 } };
			// With no type, the first missing segment's name gives it.
			int[,] names = { { 8360, 10310 }, { 8412, 8432 }, { 8484, 8504 }, { 8650, 10396 }, { 8572, 8586 }, { 10478, 8766 }, { 1, 10310 } };
			for (int i = 0; i < aliases.GetLength(0); i++)
			{
				// Each folder is named "a" plus an alias and is typed with that alias. AddFolder
				// returns "" for each one, and the folder is saved with the class from the second
				// column.
				Assert.Equal("", form.AddFolder("a" + H(aliases[i, 0]), H(aliases[i, 0])));
			}
			for (int i = 0; i < names.GetLength(0); i++)
			{
				// These folders are given no type, so each takes the class in its row; with the
				// row {8412, 8432}, the folder H(8360)/H(8412) is saved with class H(8432).
				form.AddFolder(H(8360) + Sep + H(names[i, 0]), "");
			}
			// H(8396) already exists as a standard folder, so the first missing segment is
			// H(8412). The folder "deeper" therefore takes H(8432), the class that name gives.
			form.AddFolder(H(8396) + Sep + H(8412) + Sep + "deeper", "");
			// H(8360) already exists, so "custom" is not applied and its line keeps IPF.Note.
			form.AddFolder(H(8360), "custom");
			// A new top-level folder keeps the type it is given.
			form.AddFolder("plain", "custom");
			form.ReleaseStore();

			string[] lines = File.ReadAllLines(path);
			for (int i = 0; i < aliases.GetLength(0); i++)
			{
				Assert.Contains("a" + H(aliases[i, 0]) + "\t" + H(aliases[i, 1]), lines);
			}
			for (int i = 0; i < names.GetLength(0); i++)
			{
				Assert.Contains(H(8360) + Sep + H(names[i, 0]) + "\t" + H(names[i, 1]), lines);
			}
			Assert.Contains(H(8396) + Sep + H(8412) + Sep + "deeper\t" + H(8432), lines);
			Assert.Contains(H(8360) + "\tIPF.Note", lines);
			Assert.Contains("plain\tcustom", lines);
			// The count is 1 name line, 7 standard folders, 10 alias folders, 7 named subfolders,
			// 2 for H(8412) and "deeper", and 1 for plain; the call on the existing H(8360) adds
			// no line.
			Assert.Equal(1 + 7 + 10 + 7 + 2 + 1, lines.Length);
		}

		[Fact]
		public void InitFolderReusesSegmentsAndReturnsTheDeepestPath()
		{
			string path = TempFile("initfolder.pst");
			SaveData form = new SaveData();
			form.CreatePST(path, "Mail");
			string deepest = H(8360) + Sep + "x" + Sep + "y";
			Assert.Equal(deepest, form.initFolder(deepest));
			// A second call with the same path reuses every segment, adds no folders and returns
			// the same path.
			Assert.Equal(deepest, form.initFolder(deepest));
			form.ReleaseStore();

			string[] lines = File.ReadAllLines(path);
			// The segments x and y are created with no type, so their lines end with the tab.
			Assert.Equal(new[] { H(8360) + "\tIPF.Note", H(8360) + Sep + "x\t", deepest + "\t" }, lines.Where(l => l.StartsWith(H(8360) + "\t") || l.StartsWith(H(8360) + Sep)));
			// The count is 1 name line, 7 standard folders, and only x and y.
			Assert.Equal(1 + 7 + 2, lines.Length);
		}
	}
}
