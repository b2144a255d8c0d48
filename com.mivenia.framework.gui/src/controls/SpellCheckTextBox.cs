/*
 * Rich text box that reads and writes the underline style and colour of the current selection
 * through Win32 rich-edit messages, and reports a spelling warning through an injected error
 * provider. Style and colour share one byte of CHARFORMAT2: the low four bits hold the style and
 * the high four bits the colour. Each setter therefore first reads the other half through its
 * getter and then writes both together. SetWarning records the provider's annotation, which
 * DoValidate later returns.
 */
using System;
using System.Runtime.InteropServices;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.controls
{
  public class SpellCheckTextBox : System.Windows.Forms.RichTextBox, IValidatingControl
  {
    /// <summary>
    /// Mirrors the Win32 CHARFORMAT2 layout field by field; only cbSize, dwMask and bUnderlineType
    /// are used, the rest keep the struct's size and offsets right for marshalling.
    /// </summary>
    private struct Charformat
    {
      public int cbSize;
      public uint dwMask;
      readonly uint dwEffects;
      readonly int yHeight;
      readonly int yOffset;
      readonly int crTextColor;
      readonly byte bCharSet;
      readonly byte bPitchAndFamily;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
      readonly char[] szFaceName;
      readonly short wWeight;
      readonly short sSpacing;
      readonly int crBackColor;
      readonly int LCID;
      readonly uint dwReserved;
      readonly short sStyle;
      readonly short wKerning;
      public byte bUnderlineType;
      readonly byte bAnimation;
      readonly byte bRevAuthor;
    }

    [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    private extern static int SendMessage(HandleRef hWnd, int msg, int wParam, ref Charformat lp);

    /// <summary>
    /// Win32 values: SCF_SELECTION applies a message to the selection, CFM_UNDERLINETYPE marks
    /// bUnderlineType as valid, and the two EM_ codes get and set character formatting.
    /// </summary>
    const int ScfSelection = 0x1;
    const int CfmUnderlinetype = 0x00800000;
    const int EmSetcharformat = 0x0444;
    const int EmGetcharformat = 0x043A;

    public enum UnderlineStyle
    {
      None = 0x00,
      Normal = 0x01,
      Word = 0x02,
      Double = 0x03,
      Dotted = 0x04,
      Dash = 0x05,
      DashDot = 0x06,
      DashDotDot = 0x07,
      Wave = 0x08,
      Thick = 0x09,
      HairLine = 0x0A,
      DoubleWave = 0x0B,
      HeavyWave = 0x0C,
      LongDash = 0x0D
    }

    public enum UnderlineColor
    {
      Black = 0x00,
      Blue = 0x10,
      Cyan = 0x20,
      LimeGreen = 0x30,
      Magenta = 0x40,
      Red = 0x50,
      Yellow = 0x60,
      White = 0x70,
      DarkBlue = 0x80,
      DarkCyan = 0x90,
      Green = 0xA0,
      DarkMagenta = 0xB0,
      Brown = 0xC0,
      OliveGreen = 0xD0,
      DarkGray = 0xE0,
      Gray = 0xF0
    }

    public UnderlineStyle SelectionUnderlineStyle
    {
      get
      {
        Charformat cf = new Charformat();
        cf.cbSize = Marshal.SizeOf(cf);

        SendMessage(new HandleRef(this, Handle), EmGetcharformat, ScfSelection, ref cf);

        // A clear mask bit means bUnderlineType does not hold for the whole selection, and that is
        // reported as None.
        if ((cf.dwMask & CfmUnderlinetype) == 0)
          return UnderlineStyle.None;

        return (UnderlineStyle)(cf.bUnderlineType & 0x0f);
      }
      set
      {
        UnderlineColor uc = SelectionUnderlineColor;
        // Removing the underline also resets the colour nibble, so the byte sent is 0.
        if (value == UnderlineStyle.None)
          uc = UnderlineColor.Black;

        Charformat cf = new Charformat();
        cf.cbSize = Marshal.SizeOf(cf);
        cf.dwMask = CfmUnderlinetype;
        // Example: Wave (0x08) with Red (0x50) gives 0x58.
        cf.bUnderlineType = (byte)(((byte)value) | ((byte)uc));

        SendMessage(new HandleRef(this, Handle), EmSetcharformat, ScfSelection, ref cf);
      }
    }

    public UnderlineColor SelectionUnderlineColor
    {
      get
      {
        Charformat cf = new Charformat();
        cf.cbSize = Marshal.SizeOf(cf);

        SendMessage(new HandleRef(this, Handle), EmGetcharformat, ScfSelection, ref cf);

        if ((cf.dwMask & CfmUnderlinetype) == 0)
          return UnderlineColor.Black;

        return (UnderlineColor)(cf.bUnderlineType & 0xf0);
      }
      set
      {
        UnderlineStyle us = SelectionUnderlineStyle;
        // A colour is only kept with an underline; with style None the byte stays 0.
        if (us == UnderlineStyle.None)
          value = UnderlineColor.Black;

        Charformat cf = new Charformat();
        cf.cbSize = Marshal.SizeOf(cf);
        cf.dwMask = CfmUnderlinetype;
        cf.bUnderlineType = (byte)(((byte)us) | ((byte)value));

        SendMessage(new HandleRef(this, Handle), EmSetcharformat, ScfSelection, ref cf);
      }
    }

    /// <summary>
    /// Invoked anew on every SetWarning, so the provider is looked up when needed.
    /// </summary>
    private Func<IMiveniaErrorProvider> getErrorProvider;

    private Annotation annotation;

    public void SetErrorProvider(Func<IMiveniaErrorProvider> providerFunc)
    {
      getErrorProvider = providerFunc;
    }

    public void SetWarning(bool anyError)
    {
      var provider = getErrorProvider != null ? getErrorProvider() : null;
      // Without a provider nothing changes, including the annotation DoValidate returns.
      if (provider != null)
      {
        provider.ClearValidatonsForControl(this);
        if (anyError)
        {
          provider.ShowValidationWarning(this, "verwenden_sie_die_rechtschreibkorrektur_zum_verbessern_des_textes");
        }
        // Stores the provider's merged annotation for this control, or null when anyError is
        // false.
        annotation = anyError ? provider.GetControlAnnotation(this) : null;
      }
    }

    /// <summary>
    /// Returns what the last SetWarning stored; null until a warning has been set.
    /// </summary>
    public Annotation DoValidate()
    {
      return annotation;
    }

  }
}
