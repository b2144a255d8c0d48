using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;


namespace com.mivenia.framework.authorization.role
{
	
	/// <summary>
	/// Role provider implementation that reads role definition from an external XML file.
	/// The path to this file is given in the constructor.
	/// The file will be loaded via the first call to GetRoles (the file will not be loaded at construction time).
	/// It will be loaded again by a call to Refresh.
	/// </summary>
	public class XmlRoleProvider: IRoleProvider
	{
		/// <summary>Logger of this class</summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(XmlRoleProvider));

		private readonly String _roleFilename;
		private readonly String _roleSchema;
		private XmlDocument _roleDoc;

		/// <summary>
		/// last DateTime the file was actually read
		/// </summary>
		private DateTime _lastReload;


		private readonly ReaderWriterLock _lock;

		const string NodeUser = "user";
		const string NodeRole = "role";
		const string AttrUserId = "id";


		/// <summary>
		/// Constructor for class XmlRoleProvider
		/// </summary>
		/// <param name="roleFile">Absolute path to the role file</param>
		/// <param name="roleSchema">absolute path to the xsd schema file of the role file</param>
		public XmlRoleProvider(string roleFile, string roleSchema)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(roleFile, "roleFile");
				Assert.AssertNotNull(roleSchema, "roleSchema");

				Logger.Info("Verwende Rollendefiniitonsdatei: " + roleFile);
				if (!File.Exists(roleFile))
				{
					Logger.Warn("Rollendefiniitonsdatei: " + roleFile +
					            " nicht vorhanden.");
					throw AuthorizationEnvironmentException.PermissionFileNotFound(roleFile);					
				}

				Logger.Info("Verwende Rollendefiniitonsschemadatei: " + roleSchema);
				if (!File.Exists(roleSchema))
				{
					Logger.Warn("Rollendefiniitonsschemadatei: " + roleSchema +
					            " nicht vorhanden.");
					throw AuthorizationEnvironmentException.PermissionFileNotFound(roleSchema);
				}

				_roleFilename = roleFile;
				_roleSchema = roleSchema;
				_lock = new ReaderWriterLock();
			}
		}

		/// <summary>
		/// Loads and parses the role file under the writer lock, so GetRoles readers never walk a
		/// document while it is being replaced. The lock is released in the finally block even when
		/// opening, schema loading or parsing throws.
		/// </summary>
		private XmlDocument BuildXmlDocument(String filename)
		{
			using (LogManager.GetTracer(Logger))
			{
				_lock.AcquireWriterLock(-1);
				XmlDocument doc = new XmlDocument();
				FileStream xmlFile = null;

				try
				{
					try
					{
						xmlFile = new FileStream(filename, FileMode.Open, FileAccess.Read);
					}
					catch (Exception e)
					{
						throw AuthorizationEnvironmentException.RoleFileIo(e, filename);
					}

					XmlReaderSettings settings = new XmlReaderSettings();

					try
					{
						// The added schema is used to validate the role file during the load.
						settings.Schemas.Add(null, _roleSchema);
						settings.ValidationType = ValidationType.Schema;
					}
					catch (XmlException e)
					{
						throw AuthorizationEnvironmentException.XsdFileInvalid(_roleSchema, e.Message);
					}

					XmlReader reader = XmlReader.Create(xmlFile, settings);
					try
					{
						doc.Load(reader);
					}
					catch (XmlException e)
					{
						throw AuthorizationEnvironmentException.XmlFileMalformed(e, _roleFilename);
					}
					catch (XmlSchemaException e)
					{
						throw AuthorizationEnvironmentException.XmlFileMalformed(e, _roleFilename);
					}
					// Set only after a successful load, so HasChanged keeps reporting true after a
					// failed reload.
					_lastReload = DateTime.Now;
				}

				finally
				{
					if (xmlFile != null)
					{
						xmlFile.Close();
					}

					_lock.ReleaseWriterLock();
				}

				return doc;
			}
		}

		#region IRoleProvider implementation

		/// <summary>
		/// Returns the roles of every user element whose id attribute equals userId exactly,
		/// lower-cased. Duplicate user entries add their roles again, so a role can appear twice.
		/// An unknown user gives an empty list, not null.
		/// </summary>
		public IList<string> GetRoles(string userId)
		{
			using (LogManager.GetTracer(Logger))
			{
				Assert.AssertNotNull(userId, "UserId");
				Logger.Debug("UserId = " + userId);

				// Lazy first load. Two threads arriving together may both build the document; the
				// last assignment wins.
				if (_roleDoc == null)
				{
					_roleDoc = BuildXmlDocument(_roleFilename);
				}

				var resultList = new List<string>();

				_lock.AcquireReaderLock(-1);
				try
				{
					XPathNodeIterator userIdNodeIterator =
						_roleDoc.CreateNavigator().Select("descendant::" + NodeUser);
					while (userIdNodeIterator.MoveNext())
					{
						if (userIdNodeIterator.Current != null &&
						    userIdNodeIterator.Current.GetAttribute(AttrUserId, String.Empty) == userId)
						{
							XPathNodeIterator roleNodeIterator = userIdNodeIterator.Current.Select("child::" + NodeRole);
							while (roleNodeIterator.MoveNext())
							{
								if (roleNodeIterator.Current != null)
									resultList.Add(roleNodeIterator.Current.Value.ToLower());								
							}
						}
					}
				}
				finally
				{
					_lock.ReleaseReaderLock();
				}

				return resultList;
			}
		}

		public void Refresh()
		{
			using (LogManager.GetTracer(Logger))
			{
				_roleDoc = BuildXmlDocument(_roleFilename);
			}
		}

		/// <summary>
		/// True when the file's last write time is later than the last successful load. Before any
		/// load _lastReload is DateTime.MinValue, so this is true.
		/// </summary>
		public bool HasChanged()
		{
			using (LogManager.GetTracer(Logger))
			{
				DateTime lastWriteTime;
				try
				{
					lastWriteTime = File.GetLastWriteTime(_roleFilename);
				}
				catch (Exception e)
				{
					throw AuthorizationEnvironmentException.RoleFileIo(e, _roleFilename);
				}

				return lastWriteTime > _lastReload;
			}
		}

        /// <summary>
        /// Has no effect for this provider.
        /// </summary>
        /// <param name="prefix"></param>
		public void SetApplicationPrefix(string prefix)
		{}

        /// <summary>
        /// Has no effect for this provider.
        /// </summary>
        /// <param name="connectString"></param>
		public void SetConnectString(string connectString)
		{}

		#endregion
	}
}
