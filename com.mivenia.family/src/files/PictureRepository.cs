/*
 * Keeps a process-wide map from a picture origin's description string to a locator id, backed by
 * an XML file in the picture folder. Most public methods first call EnsureReposIsLoaded, which
 * rereads the file only when the folder differs from the last one loaded. As a result, the static
 * map mirrors one folder at a time. Changes are persisted by SaveRepo through a temp file that
 * replaces the target.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using com.mivenia.family.businessobjects.tools;

namespace com.mivenia.family.files
{
	/// <summary>
	/// Until file format 1.14.0 (capital "O") the repository contained only pictures, which explains the
	/// excessive number of references to "picture".
	/// The term "media" won the struggle for naming: refactoring is now slowly done
	/// </summary>
	public class PictureRepository
	{
		/// <summary>
		/// One persisted entry: the locator id, the locator of its uncut source picture, and the
		/// frame, rotation and downsize settings that rebuild the origin description on load.
		/// </summary>
		[Serializable]
		public class Assignment
		{
			[XmlAttribute] public string LocatorId { get; set; }
			[XmlAttribute] public string Uncut { get; set; }
			[XmlAttribute] public string FrameDescription { get; set; }
			[XmlAttribute] public int RotationAngle { get; set; }
			[XmlAttribute] public bool Downsized { get; set; }
		}

		[Serializable]
		public class Assignments
		{
			private List<Assignment> _elements = new List<Assignment>();
			public List<Assignment> Elements { get { return _elements; } set { _elements = value; } }
		}

		/// <summary>
		/// Keys are PictureOrigin.Describe strings and values are locator ids. The map holds only
		/// the contents of _currentPictureFolder.
		/// </summary>
		private static readonly IDictionary<string, string> _originToLocatorMap = new Dictionary<string, string>();

		private static string _currentPictureFolder;

		/// <summary>
		/// Joins folder, locator and picture suffix. When fileHasToExist is set, a missing file
		/// yields an empty string instead of the path.
		/// </summary>
		public static string FileNameOfLocator(string locator, string pictureFolder, bool fileHasToExist)
		{
			string uncutFileName = Path.Combine(pictureFolder, locator + ConstDataFamily.PictureFileSuffix);
			while (true)
			{
				string fileName = uncutFileName;
				if (!fileHasToExist || File.Exists(fileName))
				{
					return fileName;
				}

				return string.Empty;
			}
		}

		public static string GetLocator(string pictureFolder, PictureOrigin origin)
		{
			EnsureReposIsLoaded(pictureFolder);
			string locator;
			if (_originToLocatorMap.TryGetValue(origin.Describe, out locator))
			{
				return locator;
			}

			return null;
		}

		public static PictureOrigin GetOrigin(string pictureFolder, string locatorId)
		{
			EnsureReposIsLoaded(pictureFolder);
			// Linear search by value. If several origins share the locator id, the first one the
			// dictionary enumerates is returned.
			foreach (KeyValuePair<string, string> kvp in _originToLocatorMap)
			{
				if (kvp.Value == locatorId)
				{
					return new PictureOrigin(kvp.Key);
				}
			}

			return null;
		}

		public static void AssignLocator(string pictureFolder, string locatorId, PictureOrigin origin)
		{
			EnsureReposIsLoaded(pictureFolder);
			string description = origin.Describe;
			if (_originToLocatorMap.ContainsKey(description) && _originToLocatorMap[description] == locatorId)
			{
				return;
			}

			_originToLocatorMap[description] = locatorId;
			SaveRepo(pictureFolder);
		}

		public static void CopyRepo(string fromPictureFolder, string toPictureFolder)
		{
			if (string.IsNullOrEmpty(fromPictureFolder))
			{
				return;
			}
			if (string.IsNullOrEmpty(toPictureFolder))
			{
				return;
			}

			// Loads the source folder's map and writes it to the target. Afterwards, the in-memory
			// map still belongs to the source folder.
			EnsureReposIsLoaded(fromPictureFolder);
			SaveRepo(toPictureFolder);
		}

		public static IEnumerable<string> GetAllImages(string pictureFolder = null)
		{
			if (pictureFolder != null) EnsureReposIsLoaded(pictureFolder);
			// Without a folder, returns whichever map is currently loaded. A locator id appears
			// once per origin that maps to it.
			return _originToLocatorMap.Values.ToArray();
		}

		public static bool ImageInUse(string locatorId, string pictureFolder)
		{
			EnsureReposIsLoaded(pictureFolder);
			foreach (KeyValuePair<string, string> kvp in _originToLocatorMap)
			{
				PictureOrigin origin = new PictureOrigin(kvp.Key);
				// An entry counts only if its own locator differs from locatorId while the uncut
				// file of its origin maps to locatorId. In other words, another picture was cut
				// from the one with this locator.
				if (kvp.Value == locatorId || GetLocatorFromFileName(origin.FileName) != locatorId)
				{
					continue;
				}
				return true;
			}

			return false;
		}

		public static bool DeleteImage(string locatorId, string pictureFolder)
		{
			EnsureReposIsLoaded(pictureFolder);
			if (_originToLocatorMap.Values.All(val => val != locatorId))
			{
				return false;
			}
			// Restores the map from this snapshot if any step throws, then rethrows.
			Dictionary<string, string> backup = new Dictionary<string, string>(_originToLocatorMap);
			try
			{
				Dictionary<string, string> changedMaps = new Dictionary<string, string>();
				// Pictures cut from the deleted one get a new key. Their file name has the deleted
				// locator replaced by their own locator, and frame, rotation and downsize are
				// reset, which turns each into an uncut original. The changes are collected first
				// because the map cannot be modified while it is being enumerated.
				foreach (KeyValuePair<string, string> kvp in _originToLocatorMap.Where(kvp => kvp.Value != locatorId))
				{
					PictureOrigin origin = new PictureOrigin(kvp.Key);
					if (GetLocatorFromFileName(origin.FileName) == locatorId)
					{
						origin.FileName = origin.FileName.Replace(locatorId, kvp.Value);
						origin.Frame = RelativeFrame.Full;
						origin.RotationAngle = 0;
						origin.Downsized = false;
						changedMaps[origin.Describe] = kvp.Value;
					}
				}
				foreach (KeyValuePair<string, string> kvp in changedMaps)
				{
					_originToLocatorMap[kvp.Key] = kvp.Value;
				}
				// Every entry whose value is the locator, or whose uncut file maps to it, is then
				// removed. The old keys of rebased pictures are caught here too.
				Dictionary<string, string> toRemove = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> kvp in _originToLocatorMap)
				{
					if (GetLocatorFromFileName(new PictureOrigin(kvp.Key).FileName) == locatorId ||
						 kvp.Value == locatorId)
					{
						toRemove.Add(kvp.Key, kvp.Value);
					}
				}
				foreach (KeyValuePair<string, string> kvp in toRemove)
				{
					_originToLocatorMap.Remove(kvp.Key);
				}
				return SaveRepo(pictureFolder);
			}
			catch
			{
				_originToLocatorMap.Clear();
				foreach (KeyValuePair<string, string> kvp in backup)
				{
					_originToLocatorMap.Add(kvp.Key, kvp.Value);
				}
				throw;
			}
		}

		private static bool SaveRepo(string pictureFolder)
		{
			// The repository is an auxiliary resource, not an essential part of the project file,
			// so we avoid complexities related to a lagging project.
			if (string.IsNullOrEmpty(pictureFolder))
			{
				return false;
			}

			// Entries are stored by uncut locator instead of file name. Loading rebuilds the file
			// name from that locator and the folder.
			var dataToSave = new Assignments();
			foreach (KeyValuePair<string, string> kvp in _originToLocatorMap)
			{
				PictureOrigin origin = new PictureOrigin(kvp.Key);
				dataToSave.Elements.Add(new Assignment
				{
					LocatorId = kvp.Value,
					Uncut = GetLocatorFromFileName(origin.FileName),
					FrameDescription = origin.Frame.Description,
					RotationAngle = origin.RotationAngle,
					Downsized = origin.Downsized
				});
			}

			string target = GetRepoPath(pictureFolder);
			// The data is written to a uniquely named temp file first, so a failed write leaves
			// the old target untouched. The finally block deletes any leftover temp file.
			string tempFilename = target + @"_temp" + Guid.NewGuid().ToString("N") + @".tmp";
			// Captured so that a failure after MakeWritable can restore a read-only flag.
			FileAttributes attributes = File.Exists(target)
				? File.GetAttributes(target)
				: FileAttributes.Normal;
			try
			{
				using (TextWriter textWriter = new StreamWriter(tempFilename, false))
				{
					new XmlSerializer(typeof(Assignments)).Serialize(textWriter, dataToSave);
				}

				if (File.Exists(target))
				{
					ProjectFileOperations.MakeWritable(target);
					File.Replace(tempFilename, target, null);
				}
				else
				{
					File.Move(tempFilename, target);
				}
			}
			catch
			{
				if (File.Exists(target))
				{
					File.SetAttributes(target, attributes);
				}
				throw;
			}
			finally
			{
				ProjectFileOperations.DeleteFile(tempFilename);
			}
			return true;
		}

		private static string GetLocatorFromFileName(string fileName)
		{
			// An origin built from the file name alone, with the other settings at their defaults,
			// is the key of the uncut picture. Returns an empty string when no such key exists.
			PictureOrigin origin = new PictureOrigin {FileName = fileName};
			while (true)
			{
				string description = origin.Describe;
				string locator;
				if (_originToLocatorMap.TryGetValue(description, out locator))
				{
					return locator;
				}

				return string.Empty;
			}
		}

		private static void EnsureReposIsLoaded(string pictureFolder)
		{
			// Uses ordinal string equality, so two spellings of the same folder cause a reload.
			if (pictureFolder == _currentPictureFolder)
			{
				return;
			}
			while (true)
			{
				IDictionary<string, string> map = _originToLocatorMap;

				// The map is cleared and the folder recorded before reading. An empty folder name
				// or a missing file therefore leaves an empty map that counts as loaded.
				map.Clear();
				_currentPictureFolder = pictureFolder;
				if (string.IsNullOrEmpty(pictureFolder))
				{
					return;
				}

				string repoPath = GetRepoPath(pictureFolder);
				if (!File.Exists(repoPath))
				{
					return;
				}

				try
				{
				using (FileStream fileStream = new FileStream(repoPath, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (XmlReader reader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
				{
					XmlSerializer xs = new XmlSerializer(typeof(Assignments));
					Assignments filledData = (Assignments)xs.Deserialize(reader);
					foreach (Assignment assignment in filledData.Elements)
					{
						string description = new PictureOrigin
						{
							FileName = FileNameOfLocator(assignment.Uncut, pictureFolder, false),
							Frame = new RelativeFrame(assignment.FrameDescription),
							RotationAngle = assignment.RotationAngle,
							Downsized = assignment.Downsized
						}.Describe;
						_originToLocatorMap[description] = assignment.LocatorId;
					}
				}
				}
				catch
				{
					// A failed read empties the map and forgets the folder, so the next call reads
					// again instead of using a partial map.
					map.Clear();
					_currentPictureFolder = null;
					throw;
				}
				return;
			}
		}

		private static string GetRepoPath(string pictureFolder)
		{
			return Path.Combine(pictureFolder, @"PictureRepository" + ConstFileFormat.ProjectFileExtension);
		}
	}
}
