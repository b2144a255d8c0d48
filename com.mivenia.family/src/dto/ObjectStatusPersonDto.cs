/*
 * Adapts one rule status about a person into a display object. Most properties pass straight
 * through to the wrapped status. Icon asks the image service for a picture matching the severity.
 * ObjectDescription builds a readable violation message from the rule's label, the person's name
 * and the checked member.
 */
using System;
using System.Drawing;

using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.dto.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.service.Interfaces;

namespace com.mivenia.family.dto
{
	public class ObjectStatusPersonDto : IObjectStatusPersonDto, ITechnicalService, IApplicationService
	{
		public readonly IResourceManager ResourceManager;

		private readonly IObjectStatus<IPerson> encapsulated;

		public ObjectStatusPersonDto(IObjectStatus<IPerson> status)
		{
			ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
			encapsulated = status;
		}

		public IObjectStatus<IPerson> EncapsulatedStatus { get { return encapsulated; } }

		public Image Icon
		{
			get
			{
				return Application.Instanz.GetRootService<IImageService>().GetImage(encapsulated.Severity);
			}
		}

		public IRule<IPerson> Rule
		{
			get
			{
				return encapsulated.Rule;
			}
		}

		public Severity Severity
		{
			get
			{
				return encapsulated.Severity;
			}
		}

		public string Rulename
		{
			get
			{
				return encapsulated.Rulename;
			}
		}

		public string Description
		{
			get
			{
				return encapsulated.Description;
			}
		}

		public IPerson Object
		{
			get { return encapsulated.Object; }
		}

		public string ObjectDescription
		{
			get
			{
				while (true)
				{
					if (Rule == null) break;
					if (Object == null) break;
					if (encapsulated == null) break;

					string rule = Rule.ViolationDescr == ConstDataFamily.STATICRULES_DESC_TODO ? 
						                 ConstDataFamily.STATICRULES_DESC_TODO : 
						                 ResourceManager.GetLabel(Rule.ViolationDescr);
					string name = Object.Name;
					object memberToCheck = encapsulated.MemberToCheck;
					if (!Rule.HasCounterObject)
					{
						return string.Format(rule, name, memberToCheck);
					}
					return string.Format(rule, name, memberToCheck, CounterPersonName);
				}

				return string.Empty;
			}
		}

		private string CounterPersonName
		{
			get
			{
				while (true)
				{
					// Empty when the rule finds no counter person for this person.
					IPerson counterPerson = Rule.CounterObject(Object);
					if (counterPerson != null)
					{
						return counterPerson.Name;
					}

					return string.Empty;
				}
			}
		}
	}
}
