using System;
using System.Collections.Generic;
using System.IO;

namespace com.mivenia.family.files
{
	/// <summary>
	/// The recommended way to dealing with project files being read-only (the state most accurately
	/// reflecting that we want read-only access):
	/// Livelocks on File.Replace are prevented by using File.Open with FileShare.None
	/// for reading, and for deleting by removing the ReadOnly flag beforehand.
	/// FileMode.Create and TRUNCATION are an illusion: on NTFS it's CREATE_NEW and DELETE.
	/// File.Move, replaced by File.Replace, does not require the membership to WRITE_ATTRIBUTES.
	/// NTFS reparse points on the project file or the folder are rejected.
	/// </summary>
	public static class ProjectFileOperations
	{
		public static void MakeWritable(string file)
		{
			FileAttributes attributes = File.GetAttributes(file);
			if ((attributes & FileAttributes.ReadOnly) != 0)
			{
				File.SetAttributes(file, attributes & ~FileAttributes.ReadOnly);
			}
		}

		public static void DeleteFile(string file)
		{
			if (!File.Exists(file))
			{
				return;
			}
			FileAttributes attributes = File.GetAttributes(file);
			try
			{
				MakeWritable(file);
				File.Delete(file);
			}
			catch
			{
				if (File.Exists(file)) // Veto from someone else
				{
					File.SetAttributes(file, attributes);
				}

				throw;
			}
		}

		/// <summary>
		/// Checks everything before deleting anything: extension, asset folder location, links, and
		/// that no file is open elsewhere.
		/// </summary>
		public static void DeleteProject(string projectFile)
		{
			projectFile = Path.GetFullPath(projectFile);
			bool isFamilyFile = string.Equals(Path.GetExtension(projectFile), ConstFileFormat.ProjectFileExtension, StringComparison.OrdinalIgnoreCase);
			if (!isFamilyFile)
			{
				throw new ArgumentException(StringResources.MSGIllegalArgument, @"projectFile");
			}
			string folder = Path.GetDirectoryName(projectFile);
			string assets = Path.Combine(folder ?? string.Empty, Path.GetFileNameWithoutExtension(projectFile) + ConstDataFamily.AssetFolderSuffix);
			// Some path checks, especially at the C:\ root
			if (!String.Equals(Path.GetDirectoryName(Path.GetFullPath(assets)), folder, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException(StringResources.MsgIllegalFunctionParameters);
			}
			var files = new List<String>();
			var directories = new List<String>();
			if (Directory.Exists(assets))
			{
				FindBeforeDeleting(assets, files, directories);
			}
			if (File.Exists(projectFile))
			{
				ThrowIfInUse(projectFile);
			}
			foreach (string file in files)
			{
				ThrowIfInUse(file);
			}
			// Read-only flags are cleared only after all in-use checks passed, because
			// Directory.Delete refuses read-only entries.
			foreach (string file in files)
			{
				MakeWritable(file);
			}
			foreach (string dir in directories)
			{
				MakeWritable(dir);
			}
			if (Directory.Exists(assets))
			{
			   Directory.Delete(assets, true);
			}
			DeleteFile(projectFile);
		}

		/// <summary>
		/// Opening with FileShare.None fails when any other handle is open, which is the test for
		/// being in use.
		/// </summary>
		private static void ThrowIfInUse(string file)
		{
			// We can't test for READ_ATTRIBUTES, all FileStream constructors engage GENERIC_READ
			using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
			{
			}
		}

		/// <summary>
		/// Collects files and folders depth-first; any reparse point aborts the whole deletion
		/// before anything is touched.
		/// </summary>
		private static void FindBeforeDeleting(string folder, List<string> files, List<string> directories)
		{
			if ((File.GetAttributes(folder) & FileAttributes.ReparsePoint) != 0)
			{
				throw new IOException(@"Hidden file system link in the program folder: " + folder);
			}
			directories.Add(folder);
			// Despite the name these are files; subfolders follow below.
			string[] subFolders = Directory.GetFiles(folder);
			foreach (string subFolder in subFolders)
			{
				if ((File.GetAttributes(subFolder) & FileAttributes.ReparsePoint) != 0)
				{
					throw new IOException(@"Hidden file system link to the program folder: " + subFolder);
				}
				files.Add(subFolder);
			}
			subFolders = Directory.GetDirectories(folder);
			for (int i = 0; i < subFolders.Length; i++)
			{
				FindBeforeDeleting(subFolders[i], files, directories);
			}
		}
	}
}
