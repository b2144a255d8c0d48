namespace com.mivenia.framework.gui.databinding
{
	/// <summary>
	/// use this pre-defined enum-wrapper type, with enum EnumA and EnumB, if you don't need a more functional enum-wrapper
	/// </summary>
	public class DefaultEnumType : EnumWrapper<DefaultEnumType.DefaultEnum>
	{
		/// <summary>
		/// Ready-made wrapper with two values for simple use without a custom enum type.
		/// </summary>
		public enum DefaultEnum { EnumA, EnumB}
	
		public DefaultEnumType()
		{
			// A new instance starts as EnumA.
			Value = DefaultEnum.EnumA; // initialize with default enum-value
		}	
	}
}
