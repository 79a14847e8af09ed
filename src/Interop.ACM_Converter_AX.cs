#pragma warning disable 1591

namespace ACM_Converter_AX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Class cACMConverterClass
    /// </summary>
    [ComImport()]
    [Guid("6C518D23-8F41-493F-8111-5D4688EB920A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACM_Converter_AX.__cACMConverter\0\0")]
    [TypeLibType(TypeLibTypeFlags.FControl)]
    public class cACMConverterClass : _cACMConverter, cACMConverter, __cACMConverter_Event, _cCallback
    {
        /// <summary>
        /// OLE Automation: object Cancel()
        /// </summary>
        [DispId(1610809355)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Cancel();
        
        /// <summary>
        /// OLE Automation: int ConvertX()
        /// </summary>
        [DispId(1610809356)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int ConvertX();
        
        /// <summary>
        /// OLE Automation: object CloseFile()
        /// </summary>
        [DispId(1610809357)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CloseFile();
        
        /// <summary>
        /// OLE Automation: void SetFormatDialog(ref string sRetTag, ref string sRetFormat, long lSampleRate, short lChannels, 
        ///                                      short lBitsPerSample, long lhwndOwner, string sTitle)
        /// </summary>
        [DispId(1610809361)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetFormatDialog([In] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string sRetTag, [In] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string sRetFormat, [In()] int lSampleRate, [In()] short lChannels, [In()] short lBitsPerSample, [In()] int lhwndOwner, [In()] [MarshalAs(UnmanagedType.BStr)] string sTitle);
        
        /// <summary>
        /// OLE Automation: void SetFormat(string sTag, string sFormat)
        /// </summary>
        [DispId(1610809362)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void SetFormat([In] [MarshalAs(UnmanagedType.BStr)] string sTag, [In] [MarshalAs(UnmanagedType.BStr)] string sFormat);
        
        /// <summary>
        /// OLE Automation: void DisplayRegistration()
        /// </summary>
        [DispId(1610809365)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void DisplayRegistration();
        
        /// <summary>
        /// OLE Automation: void About()
        /// </summary>
        [DispId(1610809366)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void About();
        
        /// <summary>
        /// OLE Automation: int Init(string sKey)
        /// </summary>
        [DispId(1610809367)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int Init([In] [MarshalAs(UnmanagedType.BStr)] [Optional()] string sKey);
        
        /// <summary>
        /// OLE Automation: int DeInit()
        /// </summary>
        [DispId(1610809368)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int DeInit();
        
        /// <summary>
        /// OLE Automation: int OpenFile(string strFile)
        /// </summary>
        [DispId(1610809369)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int OpenFile([In] [MarshalAs(UnmanagedType.BStr)] string strFile);
        
        /// <summary>
        /// OLE Automation: void Convert()
        /// </summary>
        [DispId(1610809372)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Convert();
        
        /// <summary>
        /// OLE Automation: void AboutBox()
        /// </summary>
        [DispId(-552)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void ShowAboutBox();
        
        /// <summary>
        /// OLE Automation: string SecondsAsTimeString(long lSeconds)
        /// </summary>
        [DispId(1610809375)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SecondsAsTimeString([In()] int lSeconds);
        
        /// <summary>
        /// OLE Automation: int GetTags(long lFormatTag, long lSamplesPerSec, long lChannels, long lBitsPerSample, 
        ///                             eTagsMode eTagMode)
        /// </summary>
        [DispId(1610809377)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int GetTags([In()] int lFormatTag, [In()] int lSamplesPerSec, [In()] int lChannels, [In()] int lBitsPerSample, [In()] eTagsMode eTagMode);
        
        /// <summary>
        /// OLE Automation: string GetTagInfo(string sTagName)
        /// </summary>
        [DispId(1610809378)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTagInfo([In()] [MarshalAs(UnmanagedType.BStr)] string sTagName);
        
        /// <summary>
        /// OLE Automation: int GetFormatsByTag(string sTagsName)
        /// </summary>
        [DispId(1610809379)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern int GetFormatsByTag([In()] [MarshalAs(UnmanagedType.BStr)] string sTagsName);
        
        /// <summary>
        /// OLE Automation: void Samples(short[]& intSamples, int datalength, short channels)
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Samples([In()] [Out()] ref short[] intSamples, [In()] int datalength, [In()] short channels);

        /// <summary>
        /// Events of __cACMConverter_Event: the runtime hands each add and remove to
        /// __cACMConverter_EventProvider, which joins the handler to the component.
        /// </summary>
        public virtual extern event __cACMConverter_ProgressEventHandler Progress;
        
        public virtual extern event __cACMConverter_DoneEventHandler Done;
        
        public virtual extern event __cACMConverter_AbortedEventHandler Aborted;
        
        public virtual extern event __cACMConverter_ErrorEventHandler Error;
        
        public virtual extern event __cACMConverter_TagCodecsEventHandler TagCodecs;
        
        public virtual extern event __cACMConverter_TagFormatsEventHandler TagFormats;
    }

    /// <summary>
    /// Class cCallbackClass
    /// </summary>
    [ComImport()]
    [Guid("74C21311-1946-4000-B917-2C48662B55BD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class cCallbackClass : _cCallback, cCallback
    {
        /// <summary>
        /// OLE Automation: void Samples(short[]& intSamples, int datalength, short channels)
        /// </summary>
        [DispId(1610809344)]
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        public virtual extern void Samples([In()] [Out()] ref short[] intSamples, [In()] int datalength, [In()] short channels);
    }

    /// <summary>
    /// Enumeration eConvertTo
    /// </summary>
    [Guid("FDCC2323-814D-46A7-8EFD-B419D90DFE4C")]
    public enum eConvertTo
    {
        
        /// <summary>
        /// The only conversion target declared; COM passes it as a 32-bit integer, so any value
        /// other than 1 has no named meaning here.
        /// </summary>
        CONVERT_TO_WAV = 1,
    }

    /// <summary>
    /// Enumeration eTagsMode
    /// </summary>
    [Guid("9AC700BE-153C-4404-B4CF-33FBFC0E4047")]
    public enum eTagsMode
    {
        
        /// <summary>
        /// Zero sets no bit, so OR-ing ACM_ALL into another mode changes nothing; it only means
        /// something when passed alone.
        /// </summary>
        ACM_ALL = 0,
        
        /// <summary>
        /// Each mode from here on is a distinct single bit (0x10000 upward, doubling), so modes can
        /// be OR-ed together into one eTagsMode value passed to GetTags, e.g. ACM_WFORMATTAG |
        /// ACM_NCHANNELS = 196608.
        /// </summary>
        ACM_WFORMATTAG = 65536,
        
        ACM_NCHANNELS = 131072,
        
        ACM_NSAMPLESPERSEC = 262144,
        
        ACM_WBITSPERSAMPLE = 524288,
        
        /// <summary>
        /// ACM_CONVERT, ACM_SUGGEST and ACM_HARDWARE occupy bits 20 to 22, above the four field
        /// bits, so a combined value still shows which format fields were selected.
        /// </summary>
        ACM_CONVERT = 1048576,
        
        ACM_SUGGEST = 2097152,
        
        ACM_HARDWARE = 4194304,
        
        /// <summary>
        /// ACM_INPUT and ACM_OUTPUT are separate bits, so both can be set in the same call.
        /// </summary>
        ACM_INPUT = 8388608,
        
        /// <summary>
        /// This is the highest bit declared (1 &lt;&lt; 24); the enum's underlying int still leaves
        /// room for larger flags without overflow.
        /// </summary>
        ACM_OUTPUT = 16777216,
    }
}

#pragma warning restore 1591
