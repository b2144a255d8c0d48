using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.common
{
	/// <summary>
	/// Holds general settings that are saved with the file, which are the root person and the
	/// version the file was written with.
	/// </summary>
	public class GeneralSettings : SerializableObject
	{
		#region Member

		private static GeneralSettings _instance;

		private IPerson _rootPerson;

		#endregion //Member

		#region Properties

		private int[] _fileVersionElements;


		/// <summary>
		/// Singleton Instanz der Generaleinstellungen (nicht serialisiert)
		/// </summary>
		public static GeneralSettings Instance
		{
			// The instance is created lazily on first access, and the setter lets a freshly loaded
			// object replace it. It has no locking, so access is meant to come from a single
			// thread.
			get { return _instance ?? (_instance = new GeneralSettings()); }
			set { _instance = value; }
		}

		/// <summary>
		/// Root-Person
		/// </summary>
		public IPerson RootPerson
		{
			get { return _rootPerson; }
			set { _rootPerson = value; }
		}


		public ProgramVersion FileProgramVersion
		{
			// This builds a new object from the stored version elements on every call. Until the
			// settings are loaded, those elements are null.
			get { return new ProgramVersion(_fileVersionElements); }
		}

		#region SerializableObject

		/// <summary>
		/// Version dieser Klasse (Datenformat in Serialisierung!)
		/// </summary>
		public override ObjectVersion Version
		{
			get { return new ObjectVersion("1.0.0"); }
		}

		/// <summary>
		/// Attribute dieser Klasse
		/// </summary>
		public override IEnumerable<IAttribute> Attributes
		{
			get
			{
				// The attribute writes the read version into the field through its callback, so
				// the version is only set by deserialization.
				yield return new ProgramVersion(t => _fileVersionElements = t);
			}
		}

		/// <summary>
		/// Zugehörige untergeordnete Objekte
		/// </summary>
		public override IEnumerable<ISerializable> Nodes
		{
			get
			{
				// The root person is written as a reference, not a full copy, so that the person
				// is not stored twice.
				yield return new SerializableReference("RootPerson", _rootPerson);
			}
		}

		/// <summary>
		/// Erzeuge Objekt mit vorgegebenem Objektnamen.
		/// </summary>
		/// <param name="nodeName"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentException"></exception>
		public override ISerializable CreateFor(string nodeName)
		{
			// Only "RootPerson" is known. Any other node name throws, so a renamed node in Nodes
			// must be renamed here too.
			if (nodeName == "RootPerson")
				return new SerializableReference(
					nodeName,
					t => _rootPerson = new Person(),
					r => _rootPerson = r as Person);
			throw new ArgumentException(string.Format("nodeName=<{0}> unknown for {1}", nodeName, GetType().Name));
		}

		#endregion //SerializableObject

		#endregion //Properties
	}
}
