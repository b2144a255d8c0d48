using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.pictures
{
	/// <summary>
	/// Determines which image references in the database cannot be resolved —
	/// the file they point to is missing, the location is empty or invalid, or
	/// opening the file fails.
	/// </summary>
	public static class PhotoAvailability
	{
		/// <summary>
		/// Scans every image reference of every person — the pictures of the
		/// person itself and the pictures attached to each of its events — and
		/// returns those that cannot be resolved.
		/// </summary>
		public static List<UnavailablePhoto> Find(IEnumerable<IPerson> persons, IPictureService pictures)
		{
			var result = new List<UnavailablePhoto>();

			foreach (var unit in persons)
			{
				Examine(unit, unit, "Person", pictures, result);

				foreach (var personEvent in unit.PersonEvents)
				{
					// A null event yields the context "Ereignis " alone, because concatenating
					// null adds nothing.
					var context = "Ereignis " + (personEvent == null ? null : personEvent.ToString());
					Examine(unit, personEvent, context, pictures, result);
				}
			}

			return result;
		}

		/// <summary>
		/// Checks all image references of a single provider — typically a person
		/// or an event.
		/// </summary>
		private static void Examine(IPerson person, IImageProvider provider, string context,
			IPictureService pictures, List<UnavailablePhoto> result)
		{
			// Titles pair with locators by position. If the title list is shorter, a generated
			// title is used instead of an index error.
			var titles = (provider.PhotoDescriptions ?? Enumerable.Empty<string>()).ToArray();
			int index = 0;
			var locators = provider.PhotoPathes ?? Enumerable.Empty<string>();

			foreach (var locator in locators)
			{
				string fileName = null;
				string reason = null;

				try
				{
					var origin = pictures.LookupImage(locator);
					fileName = origin == null ? null : origin.FileName;

					if (string.IsNullOrWhiteSpace(fileName))
					{
						reason = "Die Bildangabe ist leer oder nicht verständlich.";
					}
					else if (!File.Exists(fileName))
					{
						reason = "Die referenzierte Datei existiert nicht auf der Festplatte.";
					}
					else
					{
						// Actually open and decode the image — a file can be present but unreadable.
						using (var image = Image.FromFile(fileName))
						{
							// If a trimmed frame is configured, its region has to fit into the image too.
							if (origin.Frame != null && origin.Frame.Valid && !origin.Frame.IsFull)
							{
								// The cut image is disposed at once. Only whether cutting throws
								// matters, since that shows the frame does not fit.
								using (pictures.CutImageToFrame(image, origin.Frame))
								{
								}
							}
						}
					}
				}
				catch (Exception exception) when (exception is IOException
					|| exception is UnauthorizedAccessException
					|| exception is ArgumentException
					|| exception is OutOfMemoryException
					|| exception is System.Runtime.InteropServices.ExternalException)
				{
					reason = "Die Datei lässt sich nicht öffnen: " + exception.Message;
				}

				if (reason != null)
				{
					result.Add(new UnavailablePhoto
					{
						Person = person,
						Provider = provider,
						Context = context,
						Locator = locator,
						Title = index < titles.Length ? titles[index] : "(Titel " + (index + 1).ToString(),
						FileName = fileName,
						Reason = reason
					});
				}

				// The index advances for every locator, reported or not, so it stays aligned with
				// the titles array.
				index++;
			}
		}

		/// <summary>
		/// Removes a single image reference from a provider — used to clean up
		/// unavailable references. The title list is kept in step.
		/// </summary>
		public static void RemoveReference(IImageProvider provider, string locator)
		{
			var paths = (provider.PhotoPathes ?? Enumerable.Empty<string>()).ToArray();
			var titles = (provider.PhotoDescriptions ?? Enumerable.Empty<string>()).ToArray();

			// These are the indices to keep. Every entry equal to locator is dropped, so
			// duplicates go all at once, and the same indices rebuild both lists so paths and
			// titles stay paired.
			var removable = Enumerable.Range(0, paths.Length)
				.Where(i => paths[i] != locator)
				.ToArray();

			provider.PhotoPathes = removable.Select(i => paths[i]).ToArray();
			// Surviving paths without a title get an empty string, so afterwards both lists have
			// equal length.
			provider.PhotoDescriptions = removable
				.Select(i => i < titles.Length ? titles[i] : "")
				.ToArray();
		}
	}
}
