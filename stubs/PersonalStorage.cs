// Stand-in for a PST store library, which needs a paid licence and can't be had here.
// It keeps the store in memory and writes it as plain text: the display name on the first
// line, then a line a folder: its full path, a tab, its container class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Email.Storage.Pst
{
	/// <summary>
	/// Keeps the store's display name and folder tree in memory and writes them out as text lines
	/// when created and on Dispose, where the library writes a binary PST file; FromFile rebuilds
	/// the tree by splitting each saved path at the directory separator.
	/// </summary>
	public enum FileFormatVersion
	{
		Unicode
	}

	public enum StandardIpmFolder
	{
		Appointments, Contacts, Journal, Inbox, Outbox, SentItems, Notes
	}

	public class PersonalStorage : IDisposable
	{
		static readonly string[] StandardClasses = { "IPF.Appointment", "IPF.Contact", "IPF.Journal", "IPF.Note", "IPF.Note", "IPF.Note", "IPF.StickyNote" };
		readonly string path;
		string displayName = "";

		PersonalStorage(string path)
		{
			this.path = path;
			RootFolder = new FolderInfo("", null, null);
		}

		public FolderInfo RootFolder { get; }

		public PersonalStorage Store
		{
			get { return this; }
		}

		public static PersonalStorage Create(string path, FileFormatVersion version)
		{
			PersonalStorage storage = new PersonalStorage(path);
			storage.Save();
			return storage;
		}

		public static PersonalStorage FromFile(string path, bool writable)
		{
			PersonalStorage storage = new PersonalStorage(path);
			string[] lines = File.ReadAllLines(path);
			storage.displayName = lines[0];
			foreach (string line in lines.Skip(1))
			{
				string[] fields = line.Split('\t');
				FolderInfo folder = storage.RootFolder;
				foreach (string name in fields[0].Split(Path.DirectorySeparatorChar))
				{
					folder = folder.EnumerateFolders().FirstOrDefault(f => f.DisplayName == name) ?? folder.AddSubFolder(name, fields[1]);
				}
			}
			return storage;
		}

		public void ChangeDisplayName(string name)
		{
			displayName = name;
		}

		public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
		{
			return RootFolder.AddSubFolder(name, StandardClasses[(int)kind]);
		}

		public void Dispose()
		{
			Save();
		}

		void Save()
		{
			List<string> lines = new List<string> { displayName };
			RootFolder.Describe(lines);
			File.WriteAllLines(path, lines);
		}
	}

	public class FolderInfo
	{
		readonly FolderInfo parent;
		readonly string containerClass;
		readonly List<FolderInfo> children = new List<FolderInfo>();

		internal FolderInfo(string name, string containerClass, FolderInfo parent)
		{
			DisplayName = name;
			this.containerClass = containerClass;
			this.parent = parent;
		}

		public string DisplayName { get; }

		public IEnumerable<FolderInfo> EnumerateFolders()
		{
			return children;
		}

		public FolderInfo AddSubFolder(string name)
		{
			return AddSubFolder(name, null);
		}

		public FolderInfo AddSubFolder(string name, string containerClass)
		{
			if (children.Any(f => f.DisplayName == name))
			{
				throw new InvalidOperationException("The folder " + name + " exists already.");
			}
			FolderInfo folder = new FolderInfo(name, containerClass, this);
			children.Add(folder);
			return folder;
		}

		public string RetrieveFullPath()
		{
			if (parent == null)
			{
				return "";
			}
			string parentPath = parent.RetrieveFullPath();
			return parentPath == "" ? DisplayName : parentPath + Path.DirectorySeparatorChar + DisplayName;
		}

		internal void Describe(List<string> lines)
		{
			foreach (FolderInfo folder in children)
			{
				lines.Add(folder.RetrieveFullPath() + "\t" + folder.containerClass);
				folder.Describe(lines);
			}
		}
	}
}
