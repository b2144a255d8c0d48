using System;
using System.Runtime.InteropServices;
using System.Text;

namespace com.mivenia.core
{
    /// <summary>
    /// Marshals the picdb strings that are declared as AnsiBStr: a BSTR holding the text in the
    /// ANSI code page, its byte length in the four bytes before it. Mono does not marshal
    /// UnmanagedType.AnsiBStr, so the declarations name this marshaler instead. The library frees
    /// the string passed in and hands back a new one, which is freed here after it has been read.
    /// </summary>
    public class AnsiBStrMarshaler : ICustomMarshaler
    {
        private static readonly AnsiBStrMarshaler Instance = new AnsiBStrMarshaler();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return Instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            var text = managedObj as string;
            if (text == null)
            {
                return IntPtr.Zero;
            }
            var bytes = Encoding.Default.GetBytes(text);
            var bstr = Marshal.StringToBSTR(new string('\0', bytes.Length / 2 + 1));
            Marshal.Copy(bytes, 0, bstr, bytes.Length);
            Marshal.WriteByte(bstr, bytes.Length, 0);
            Marshal.WriteInt32(bstr, -4, bytes.Length);
            return bstr;
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            if (pNativeData == IntPtr.Zero)
            {
                return null;
            }
            var bytes = new byte[Marshal.ReadInt32(pNativeData, -4)];
            Marshal.Copy(pNativeData, bytes, 0, bytes.Length);
            return Encoding.Default.GetString(bytes);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            if (pNativeData != IntPtr.Zero)
            {
                Marshal.FreeBSTR(pNativeData);
            }
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return IntPtr.Size;
        }
    }
}
