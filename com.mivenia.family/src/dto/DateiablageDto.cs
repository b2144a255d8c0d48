/*
 * Holds one DateiablageType value in the Ablage property. The constructor and every get and set of
 * Ablage run inside a tracer scope opened on the class-wide logger.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.enumerations;

namespace com.mivenia.family.dto
{
	public class DateiablageDto
	{
		public DateiablageDto()
		{
			using (LogManager.GetTracer(_log))
			{
				Application.Instanz.GetRootService<ISettingsDtoService>();
			 }
		}

		public DateiablageType Ablage
		{
			get { using (LogManager.GetTracer(_log)) 
				{ 
				return _ablage;
				} 
			}
			set { using (LogManager.GetTracer(_log)) 
				{ 
					_ablage = value;
				} 
			}
		}

		#region Private members

		
		/// <summary>
		/// Static, so all instances share one logger, created once when the type is first used.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(typeof(DateiablageDto));
		
		private DateiablageType _ablage = new DateiablageType();
		
		#endregion Private members
	}
}
