using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.framework.gui.message.xmessagebox
{
    /// <summary>
    /// Implementierung eines TypeConverter für MessageResult.
    /// </summary>
    public class MessageResultTypeConverter : TypeConverter
    {
        #region member variables

        /// <summary>
        /// Both fields are set once in the static constructor and shared by all converter
        /// instances.
        /// </summary>
        private static readonly ILog Logger;
        
        private static readonly IResourceManager ResourceManager;

        #endregion

        #region constructor

        static MessageResultTypeConverter()
        {
            Logger = LogManager.GetLogger(typeof(MessageResultTypeConverter));
            // The root service must already be registered when the type is first used; otherwise
            // string conversion fails on the null field.
            ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
        }

        #endregion

        #region allgemeine Methoden

        /// <summary>
        /// Konvertiert einen gegebenen String-Wert oder <see cref="DialogResult"/>-Wert in den dazugehörigen
        /// <see cref="MessageResult"/> Wert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene String nicht in eines der
        /// unterstützten Formate umgewandelt werden kann.
        /// </exception>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="DialogResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender Wert.</param>
        /// <returns>Der dem gegebenen String-Wert entsprechende
        /// <see cref="MessageResult"/> Wert.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Strings and DialogResult values are handled here; any other type falls to the
                // base converter, which throws NotSupportedException.
                if (value is string)
                {
                    return ConvertFromStringInternal((string)value);
                }
                else if (value is DialogResult)
                {
                    return ConvertFromDialogResultInternal((DialogResult)value);
                }
                else
                {
                    return base.ConvertFrom(context, culture, value);
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen <see cref="MessageResult"/>-Wert in den
        /// dazu passenden Wert des gewünschten Typs
        /// <see cref="DialogResult"/>, <see cref="ButtonText"/> oder <see
        /// cref="string" />.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="MessageResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender <see
        /// cref="MessageResult"/> Wert.</param>
        /// <param name="destinationType">In diesen Datentype soll konvertiert
        /// werden. Kann <see cref="DialogResult"/>, <see cref="ButtonText"/>
        /// oder <see cref="string" /> sein.</param>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A value already of the target type is returned unchanged before any conversion.
                if (destinationType.IsInstanceOfType(value))
                {
                    return value;
                }
                else if ((value is MessageResult) && (destinationType == typeof (string)))
                {
                    // The string form is a localised button caption from resources, so it can
                    // differ from the words ConvertFromString accepts and a round trip is not
                    // assured.
                    return ConvertToStringInternal((MessageResult)value);
                }
                else if ((value is MessageResult) && (destinationType == typeof (DialogResult)))
                {
                    return ConvertToDialogResultInternal((MessageResult)value);
                }
                else if ((value is MessageResult) && (destinationType == typeof (ButtonText)))
                {
                    return ConvertToButtonTextInternal((MessageResult)value);
                }
                else
                {
                    // Other pairs go to the base converter; for a string target it falls back to
                    // ToString, otherwise it throws NotSupportedException.
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen String Wert in den dazugehörigen
        /// <see cref="MessageResult"/> Wert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene String nicht in eines der
        /// unterstützten Formate umgewandelt werden kann.
        /// </exception>
        /// <param name="value">Zu konvertierender String-Wert..</param>
        /// <returns>Der dem gegebenen String-Wert entsprechende
        /// <see cref="MessageResult"/> Wert.
        /// </returns>
        private static MessageResult ConvertFromStringInternal(string value)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Matching ignores case, with the current culture's lower casing; a null value
                // throws NullReferenceException here, not FormatException.
                switch (value.ToLower())
                {
                    // English and German words map to the same result, e.g. "Nein" and "NO" both
                    // give No. "ok" is the only spelling for Ok.
                    case "ok": return MessageResult.Ok;
                    case "cancel":
                    case "abbrechen": return MessageResult.Cancel;
                    case "ja":
                    case "yes": return MessageResult.Yes;
                    case "no":
                    case "nein": return MessageResult.No;
                    case "abort":
                    case "beenden": return MessageResult.Abort;
                    case "retry":
                    case "wiederholen": return MessageResult.Retry;
                    case "ignore":
                    case "ignorieren": return MessageResult.Ignore;
                    // Unknown words throw FormatException with the input quoted.
                    default: throw new FormatException("'" + value + "' is no valid MessageResult value.");
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen <see cref="MessageResult"/>-Wert in den
        /// dazu passenden Stringwert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="MessageResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender <see
        /// cref="MessageResult"/> Wert.</param>
        /// <returns>Der Stringwert des <see cref="MessageResult"/>.</returns>
        private static string ConvertToStringInternal(MessageResult value)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (value)
                {
                    // The ButtonText value serves as the index into the caption id table, so that
                    // table's order must follow the ButtonText enum.
                    case MessageResult.Ok: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Ok)]);
                    case MessageResult.Cancel: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Cancel)]);
                    case MessageResult.Yes: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Yes)]);
                    case MessageResult.No: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.No)]);
                    case MessageResult.Abort: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Abort)]);
                    case MessageResult.Retry: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Retry)]);
                    case MessageResult.Ignore: return ResourceManager.GetLabel(XMessageBoxForm.ButtonCaptionResourceIds[Convert.ToInt32(ButtonText.Ignore)]);
                    // Reached by MessageResult values not listed here, such as values cast from
                    // plain integers.
                    default: throw new FormatException("The MessageResult value '" + value.ToString() + "' is not supported.");
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen <see cref="DialogResult"/>-Wert in den
        /// dazu passenden <see cref="MessageResult"/>-Wert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="DialogResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender <see cref="DialogResult"/>
        /// Wert.</param>
        /// <returns>Den zum gegebenen <see cref="DialogResult"/>-Wert passenden
        /// <see cref="MessageResult"/>-Wert.</returns>
        private static MessageResult ConvertFromDialogResultInternal(DialogResult value)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (value)
                {
                    // Only the seven button answers are mapped; DialogResult.None and other values
                    // throw FormatException.
                    case DialogResult.OK: return MessageResult.Ok;
                    case DialogResult.Yes: return MessageResult.Yes;
                    case DialogResult.No: return MessageResult.No;
                    case DialogResult.Cancel: return MessageResult.Cancel;
                    case DialogResult.Abort: return MessageResult.Abort;
                    case DialogResult.Retry: return MessageResult.Retry;
                    case DialogResult.Ignore: return MessageResult.Ignore;
                    default: throw new FormatException("The DialogResult value '" + value.ToString() + "' is not supported.");
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen <see cref="MessageResult"/>-Wert in den
        /// dazu passenden <see cref="DialogResult"/>-Wert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="MessageResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender <see
        /// cref="MessageResult"/>-Wert.</param>
        /// <returns>Den zum gegebenen <see cref="MessageResult"/>-Wert passenden
        /// <see cref="DialogResult"/>-Wert.</returns>
        private static DialogResult ConvertToDialogResultInternal(MessageResult value)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (value)
                {
                    // The exact inverse of ConvertFromDialogResultInternal for the seven supported
                    // values.
                    case MessageResult.Ok: return DialogResult.OK;
                    case MessageResult.Cancel: return DialogResult.Cancel;
                    case MessageResult.Yes: return DialogResult.Yes;
                    case MessageResult.No: return DialogResult.No;
                    case MessageResult.Abort: return DialogResult.Abort;
                    case MessageResult.Retry: return DialogResult.Retry;
                    case MessageResult.Ignore: return DialogResult.Ignore;
                    default: throw new FormatException("The MessageResult value '" + value.ToString() + "' is not supported.");
                }
            }
        }

        /// <summary>
        /// Konvertiert einen gegebenen <see cref="MessageResult"/>-Wert in den
        /// dazu passenden <see cref="ButtonText"/>-Wert.
        /// </summary>
        /// <exception cref="FormatException">
        /// Wird ausgelöst, wenn der gegebene <see cref="MessageResult"/>-Wert
        /// nicht unterstützt wird.
        /// </exception>
        /// <param name="value">Zu konvertierender <see
        /// cref="MessageResult"/>-Wert.</param>
        /// <returns>Den zum gegebenen <see
        /// cref="MessageResult"/>-Wert passenden <see
        /// cref="ButtonText"/>-Wert.</returns>
        private static ButtonText ConvertToButtonTextInternal(MessageResult value)
        {
            using (LogManager.GetTracer(Logger))
            {
                switch (value)
                {
                    // Each result maps to the ButtonText of the same name; a new MessageResult
                    // member needs a case in each of these switches.
                    case MessageResult.Ok: return ButtonText.Ok;
                    case MessageResult.Cancel: return ButtonText.Cancel;
                    case MessageResult.Yes: return ButtonText.Yes;
                    case MessageResult.No: return ButtonText.No;
                    case MessageResult.Abort: return ButtonText.Abort;
                    case MessageResult.Retry: return ButtonText.Retry;
                    case MessageResult.Ignore: return ButtonText.Ignore;
                    default: throw new FormatException("The MessageResult value '" + value.ToString() + "' is not supported.");
                }
            }
        }

        #endregion        
    }
}
