/*
 * Lets managed code drive a COM converter component that works with audio parameters (sample rate,
 * channels, bits per sample) and receive the events it raises. Calls go out through
 * _cACMConverter, which is reached through the cACMConverter coclass interface. Events come back
 * as IDispatch calls on __cACMConverter. __cACMConverter_SinkHelper implements that interface by
 * forwarding each call to the matching delegate field. __cACMConverter_Event presents the same
 * events as .NET events, tied to the source interface by its ComEventInterface attribute. The
 * cCallback pair declares a separate object whose one method takes a buffer of 16-bit samples by
 * reference.
 */
namespace ACM_Converter_AX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hidden from type library browsers and given no class interface, so COM sees it only through
    /// __cACMConverter. Each event method checks its delegate for null before invoking it. An event
    /// with no handler is therefore dropped instead of throwing a NullReferenceException back into
    /// the component.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class __cACMConverter_SinkHelper : __cACMConverter
    {
        // Fields
        public __cACMConverter_AbortedEventHandler m_AbortedDelegate;
        public __cACMConverter_DoneEventHandler m_DoneDelegate;
        /// <summary>
        /// Set to zero in the constructor; nothing in this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;
        public __cACMConverter_ErrorEventHandler m_ErrorDelegate;
        public __cACMConverter_ProgressEventHandler m_ProgressDelegate;
        public __cACMConverter_TagCodecsEventHandler m_TagCodecsDelegate;
        public __cACMConverter_TagFormatsEventHandler m_TagFormatsDelegate;

        // Methods
        public void Aborted()
        {
            if (this.m_AbortedDelegate != null)
            {
                this.m_AbortedDelegate();
            }
        }

        public void Done()
        {
            if (this.m_DoneDelegate != null)
            {
                this.m_DoneDelegate();
            }
        }

        /// <summary>
        /// The error number and the BSTR description are passed on unchanged; by this point the
        /// description is already a .NET string.
        /// </summary>
        public void Error(int lErrNum, string sErrDescription)
        {
            if (this.m_ErrorDelegate != null)
            {
                this.m_ErrorDelegate(lErrNum, sErrDescription);
            }
        }

        /// <summary>
        /// The percentage is passed through exactly as the component sends it; nothing here clamps
        /// it to 0–100 or filters repeated values.
        /// </summary>
        public void Progress(int lPercent)
        {
            if (this.m_ProgressDelegate != null)
            {
                this.m_ProgressDelegate(lPercent);
            }
        }

        public void TagCodecs(string sTagName)
        {
            if (this.m_TagCodecsDelegate != null)
            {
                this.m_TagCodecsDelegate(sTagName);
            }
        }

        /// <summary>
        /// Forwards the string as received, with the same null check as the other event methods.
        /// </summary>
        public void TagFormats(string sTagFormat)
        {
            if (this.m_TagFormatsDelegate != null)
            {
                this.m_TagFormatsDelegate(sTagFormat);
            }
        }

        /// <summary>
        /// Internal, so only this assembly can create a sink. Every delegate starts as null, so all
        /// events are ignored until a handler is assigned to the matching field.
        /// </summary>
        internal __cACMConverter_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ProgressDelegate = null;
            this.m_DoneDelegate = null;
            this.m_AbortedDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_TagCodecsDelegate = null;
            this.m_TagFormatsDelegate = null;
        }
    }

    /// <summary>
    /// Events arrive as IDispatch calls, matched by DispId, not by name. These
    /// DispIds must stay equal to those in the component's type library, or the sink silently stops
    /// receiving that event.
    /// </summary>
    [ComImport, Guid("E92F5F78-2ADA-4459-A555-26CFFD9377B3"), TypeLibType(0x1090), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface __cACMConverter
    {
        /// <summary>
        /// Each parameter list here must match the delegate of the same name below, because the
        /// sink hands every argument straight to that delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void Progress([In] int lPercent);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void Done();
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Aborted();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Error([In] int lErrNum, [In, MarshalAs(UnmanagedType.BStr)] string sErrDescription);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TagCodecs([In, MarshalAs(UnmanagedType.BStr)] string sTagName);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TagFormats([In, MarshalAs(UnmanagedType.BStr)] string sTagFormat);
    }

    /// <summary>
    /// Each delegate mirrors one method of __cACMConverter, with the same parameter types and
    /// marshalling, so the sink can invoke it with the arguments untouched. ComVisible(false) keeps
    /// the delegates out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void __cACMConverter_AbortedEventHandler();

    [ComVisible(false)]
    public delegate void __cACMConverter_DoneEventHandler();

    [ComVisible(false)]
    public delegate void __cACMConverter_ErrorEventHandler([In] int lErrNum, [In, MarshalAs(UnmanagedType.BStr)] string sErrDescription);

    [ComVisible(false)]
    public delegate void __cACMConverter_ProgressEventHandler([In] int lPercent);

    [ComVisible(false)]
    public delegate void __cACMConverter_TagCodecsEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sTagName);

    [ComVisible(false)]
    public delegate void __cACMConverter_TagFormatsEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sTagFormat);

    /// <summary>
    /// The coclass interface, so a program can write new cACMConverter() and get the component
    /// with both its methods and its events on one reference.
    /// </summary>
    [ComImport, Guid("A87C07DC-BD4A-4438-A1CB-89DE3546CBC6"), CoClass(typeof(cACMConverterClass))]
    public interface cACMConverter : _cACMConverter, __cACMConverter_Event
    {
    }

    /// <summary>
    /// The runtime joins these events to the component through the provider that the attribute
    /// names; like the delegates, they are not exposed to COM.
    /// </summary>
    [ComEventInterface(typeof(__cACMConverter), typeof(__cACMConverter_EventProvider)), ComVisible(false)]
    public interface __cACMConverter_Event
    {
        /// <summary>
        /// When a handler is added to one of these events, the runtime goes through the event
        /// provider named on the interface to hook that handler to the component's method of the
        /// same name.
        /// </summary>
        event __cACMConverter_ProgressEventHandler Progress;
        event __cACMConverter_DoneEventHandler Done;
        event __cACMConverter_AbortedEventHandler Aborted;
        event __cACMConverter_ErrorEventHandler Error;
        event __cACMConverter_TagCodecsEventHandler TagCodecs;
        event __cACMConverter_TagFormatsEventHandler TagFormats;
    }

    /// <summary>
    /// Shares its Guid with cACMConverter, so both declarations name the same COM interface. Each
    /// method is dispatched by the DispId given here, and those values must match the component's
    /// type library.
    /// </summary>
    [ComImport, Guid("A87C07DC-BD4A-4438-A1CB-89DE3546CBC6"), TypeLibType(0x10D0)]
    public interface _cACMConverter
    {
        /// <summary>
        /// Cancel and CloseFile return a VARIANT, which appears here as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        [DispId(0x6003000c), MethodImpl(MethodImplOptions.InternalCall)]
        int ConvertX();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CloseFile();
        /// <summary>
        /// sRetTag and sRetFormat are passed in and out by reference, so the component can write
        /// the chosen tag and format back into the caller's variables. SetFormat takes the same
        /// pair of strings as input only.
        /// </summary>
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall)]
        void SetFormatDialog([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sRetTag, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sRetFormat, [In] int lSampleRate, [In] short lChannels, [In] short lBitsPerSample, [In] int lhwndOwner, [In, MarshalAs(UnmanagedType.BStr)] string sTitle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
        void SetFormat([In, MarshalAs(UnmanagedType.BStr)] string sTag, [In, MarshalAs(UnmanagedType.BStr)] string sFormat);
        [DispId(0x60030015), MethodImpl(MethodImplOptions.InternalCall)]
        void DisplayRegistration();
        [DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall)]
        void About();
        /// <summary>
        /// Marked Optional, so callers may leave out sKey.
        /// </summary>
        [DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall)]
        int Init([Optional, In, MarshalAs(UnmanagedType.BStr)] string sKey);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        int DeInit();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        int OpenFile([In, MarshalAs(UnmanagedType.BStr)] string strFile);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001c)]
        void Convert();
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall)]
        void ShowAboutBox();
        [DispId(0x6003001f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SecondsAsTimeString([In] int lSeconds);
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall)]
        int GetTags([In] int lFormatTag, [In] int lSamplesPerSec, [In] int lChannels, [In] int lBitsPerSample, [In] eTagsMode eTagMode);
        [DispId(0x60030022), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTagInfo([In, MarshalAs(UnmanagedType.BStr)] string sTagName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030023)]
        int GetFormatsByTag([In, MarshalAs(UnmanagedType.BStr)] string sTagsName);
    }

    /// <summary>
    /// The coclass interface, so a program can write new cCallback().
    /// </summary>
    [ComImport, Guid("D994C2FF-22C0-4124-A564-F031E5C6391A"), CoClass(typeof(cCallbackClass))]
    public interface cCallback : _cCallback
    {
    }

    [ComImport, TypeLibType(0x10D0), Guid("D994C2FF-22C0-4124-A564-F031E5C6391A")]
    public interface _cCallback
    {
        /// <summary>
        /// The sample array is passed by reference in both directions, so the callee may change its
        /// contents or replace it. datalength and channels are passed separately from the array
        /// itself.
        /// </summary>
        [DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)]
        void Samples([In, Out] ref short[] intSamples, [In] int datalength, [In] short channels);
    }
}
