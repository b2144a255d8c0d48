using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.authorization.permission.provider
{
	/// <summary>
	/// Permission provider which loads permission from an external xml file.
	/// Note that a new file will be loaded for each request to permission!
	/// </summary>
	public class XmlPermissionProvider : IPermissionProvider
	{
		/// <summary>Logger of this class</summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(XmlPermissionProvider));

		/// <summary>
		/// Element and attribute names are matched case-sensitively against reader.Name, so a
		/// prefixed element name would not match.
		/// </summary>
		private const string NodeCategory = "category";
		private const string NodeRole = "role";
		private const string NodeGranted = "granted";
		private const string NodeDenied = "denied";
		private const string NodePermission = "permission";
		private const string AttrCategoryName = "name";
		private const string AttrCategoryAccess = "validAccess";
		private const string AttrRoleName = "name";
		private const string AttrPermissionResource = "resource";
		private const string AttrPermissionAccess = "access";
		private const string AttrPermissionCategory = "category";

		private const char DelimiterAccess = ',';
		private const char DelimiterResource = '.';

        /// <summary>
        /// Constructor for XmlPermissionProvider
        /// </summary>
        /// <param name="permissionFile">Absolute path to the file containing the permission</param>
        /// <param name="permissionSchema">Absolute path to the file containing the schema that the permission File must match</param>
		public XmlPermissionProvider(String permissionFile, String permissionSchema)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(permissionFile, "permissionFile");
				Assert.AssertNotNull(permissionSchema, "permissionSchema");

				Logger.Info("Verwende Rechtedefinitionsdatei: " + permissionFile);
				if (!File.Exists(permissionFile))
				{
					Logger.Warn("Rechtedefinitionsdatei: " + permissionFile +
					           " ist nicht vorhanden.");
					throw AuthorizationEnvironmentException.PermissionFileNotFound(permissionFile);					
				}

				Logger.Info("Verwende Rechtedefinitionsschemadatei: " + permissionSchema);
				if (!File.Exists(permissionSchema))
				{
					Logger.Warn("Rechtedefinitionsschemadatei: " + permissionSchema +
					           " ist nicht vorhanden.");
					throw AuthorizationEnvironmentException.PermissionFileNotFound(permissionSchema);
				}

				PermissionFilename = permissionFile;
				PermissionSchema = permissionSchema;
			}
		}

		public string PermissionFilename { get; set; }

    	public string PermissionSchema { get; set; }

    	/// <summary>
    	/// last DateTime the file was actually read
    	/// </summary>
    	private DateTime _lastConstruction;


        #region Implementatoin of IPermissionProvider

		/// <summary>
		/// Takes the permission file and notifies the passed builder about the contained permissions elements.
		/// The content is validated against the permission schema while it is read.
		/// Note that the file will be loaded each time this method is called.
		/// There is no caching of the content of the permission file.
		/// </summary>
		/// <param name="builder">must not be null</param>
		/// <exception cref="AuthorizationEnvironmentException">permission file could not be read or is malformed.</exception>
		public void Construct(IPermissionBuilder builder)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(builder, "builder");

				// Role and grant state carry over between elements in document order. A permission
				// element applies to the most recently seen role and to whichever of granted or
				// denied came last. It is treated as denied if neither has appeared yet.
				string currentRole = "";

				// used to note whether the permission currently being loaded is denied if false or
				// is granted if true.
				bool isGrantingPermission = false;

				FileStream fileStream = null;

				try
				{
					fileStream = new FileStream(PermissionFilename, FileMode.Open, FileAccess.Read);

					// validate the content of the provided xml file against the schema definition
					XmlReaderSettings validationSettings = new XmlReaderSettings();
					validationSettings.ValidationType = ValidationType.Schema;
					// Inline schemas in the permission file are processed in addition to the
					// configured schema file.
					validationSettings.ValidationFlags |=
						XmlSchemaValidationFlags.ProcessInlineSchema;

					try
					{
						validationSettings.Schemas.Add(null, PermissionSchema);
					}
					catch (XmlException e)
					{
						throw AuthorizationEnvironmentException.XsdFileInvalid(PermissionSchema, e.Message);
					}

					XmlReader reader = XmlReader.Create(fileStream, validationSettings);

					// walk through the xml file 
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							switch (reader.Name)
							{
								case NodeCategory:
									{
										string categoryName = reader.GetAttribute(AttrCategoryName);
										string validAccess = reader.GetAttribute(AttrCategoryAccess);

										Assert.AssertNotNull(validAccess, "attribute");
										// This guard only matters if AssertNotNull does not throw.
										// In that case a category without validAccess is skipped
										// and never reaches the builder.
										if (validAccess == null)
										{
											continue;
										}

										// For example, "read, write" splits into "read" and "
										// write", and trimming gives "read" and "write". Empty
										// entries such as the one produced by "read,," are kept as
										// empty strings.
										string[] validAccessModes = Trim(validAccess.Split(DelimiterAccess));

										builder.BuildPermissionCategory(categoryName, validAccessModes);
										break;
									}
								case NodeRole:
									currentRole = reader.GetAttribute(AttrRoleName);
									break;

								case NodeGranted:
									isGrantingPermission = true;
									break;

								case NodeDenied:
									isGrantingPermission = false;
									break;

								case NodePermission:
									string attrPermissionCategory = reader.GetAttribute(AttrPermissionCategory);
									string attrPermissionResource = reader.GetAttribute(AttrPermissionResource);
									// A missing resource or access attribute is passed to the
									// builder as null rather than as an empty array.
									string[] permissionResourceSegments = null;
									if (attrPermissionResource != null)
									{
										// For example, "a.b.c" gives the segments "a", "b" and
										// "c"; segments are not trimmed.
										permissionResourceSegments = attrPermissionResource.Split(DelimiterResource);
									}

									string attrPermissionAccess = reader.GetAttribute(AttrPermissionAccess);
									string[] permissionAccessModes = null;

									if (attrPermissionAccess != null)
									{
										permissionAccessModes = Trim(attrPermissionAccess.Split(DelimiterAccess));
									}

									if (isGrantingPermission)
									{
										builder.BuildGrantedPermission(attrPermissionCategory, currentRole,
											permissionResourceSegments, permissionAccessModes);
									}
									else
									{
										builder.BuildDeniedPermission(attrPermissionCategory, currentRole,
											permissionResourceSegments, permissionAccessModes);
									}
									break;
							}
						}
					}
				}
				catch (IOException e)
				{
					// This is checked before the general handler, so I/O failures are reported as
					// file I/O errors and not as malformed XML. Errors from the builder that are
					// already AuthorizationEnvironmentException are rethrown unchanged.
					throw AuthorizationEnvironmentException.PermissionFileIo(e, PermissionFilename);
				}
				catch (AuthorizationEnvironmentException)
				{
					throw;
				}
				catch (Exception e)
				{
					throw AuthorizationEnvironmentException.XmlFileMalformed(e, PermissionFilename);
				}
				finally
				{
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}

				// Only reached when the whole file was read without an exception, so a failed load
				// leaves HasChanged true.
				_lastConstruction = DateTime.Now;
			}
		}

		/// <summary>
		/// Indicates if the permission has changed since the last call to Construct()
		/// </summary>
		public bool HasChanged()
		{
			using (LogManager.GetTracer(Logger))
			{
				DateTime lastWriteTime;
				try
				{
					lastWriteTime = File.GetLastWriteTime(PermissionFilename);
				}
				catch (Exception e)
				{
					throw AuthorizationEnvironmentException.PermissionFileIo(e, PermissionFilename);
				}

				return lastWriteTime > _lastConstruction;
			}
		}

		#endregion

		/// <summary>
		/// Get rid of all empty and white space characters from all strings contained
		/// in the enumeration. Returns the stripped entries as an array of strings.
		/// </summary>
		/// <param name="modes">Container containing strings. </param>
		/// <returns>Array of strings with the stripped strings</returns>
		private static String[] Trim(IEnumerable<string> modes)
		{
			// Entries must not be null; Split never yields null.
			using (LogManager.GetTracer(Logger))
			{
				List<string> resultList = new List<string>();

				foreach (string mode in modes)
				{
					resultList.Add(mode.Trim());
				}

				return resultList.ToArray();
			}
		}
	}
}
