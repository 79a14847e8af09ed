// Stand-in for the Windows ActiveX converter component and for the part of the COM runtime that
// joins its events; this machine has no COM. It holds only what the project's code calls: the
// component's connection point for __cACMConverter, a way to raise the component's events on the
// connected sinks, and the event provider that the runtime would create for the component.
namespace ACM_Converter_AX.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public sealed class ConverterComponent : IConnectionPointContainer
    {
        private const int S_OK = 0;
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private delegate int QueryInterfaceMethod(IntPtr self, ref Guid riid, out IntPtr ppv);
        private delegate int CountMethod(IntPtr self);
        private delegate int OutPointerMethod(IntPtr self, IntPtr ppOut);
        private delegate int AdviseMethod(IntPtr self, IntPtr pUnkSink, out int pdwCookie);
        private delegate int UnadviseMethod(IntPtr self, int dwCookie);

        /// <summary>
        /// The vtable and its delegates live as long as the process: the runtime may call Release
        /// from a finalizer after the stand-in is gone.
        /// </summary>
        private static readonly Delegate[] s_methods = new Delegate[]
        {
            new QueryInterfaceMethod(QueryInterface),
            new CountMethod(self => ++Of(self).m_refCount),
            new CountMethod(self => --Of(self).m_refCount),
            new OutPointerMethod(NotImplemented),
            new OutPointerMethod(NotImplemented),
            new AdviseMethod(Advise),
            new UnadviseMethod(Unadvise),
            new OutPointerMethod(NotImplemented),
        };

        private static readonly IntPtr s_vtable = MakeVtable();

        private readonly Dictionary<int, __cACMConverter> m_sinks = new Dictionary<int, __cACMConverter>();

        private readonly IntPtr m_connectionPoint;

        private int m_refCount;

        private int m_nextCookie;

        public ConverterComponent()
        {
            // The connection point is a block whose first word is the vtable; the second holds a
            // handle back to this component.
            this.m_connectionPoint = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(this.m_connectionPoint, s_vtable);
            Marshal.WriteIntPtr(this.m_connectionPoint, IntPtr.Size, GCHandle.ToIntPtr(GCHandle.Alloc(this)));
            ComEventInterfaceAttribute joining = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__cACMConverter_Event), typeof(ComEventInterfaceAttribute));
            this.Events = (__cACMConverter_Event)Activator.CreateInstance(joining.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
        }

        /// <summary>
        /// The component's events, as a program reaches them on new cACMConverter().
        /// </summary>
        public __cACMConverter_Event Events { get; private set; }

        public int SinkCount
        {
            get { return this.m_sinks.Count; }
        }

        /// <summary>
        /// True while nobody holds a reference to the connection point.
        /// </summary>
        public bool ConnectionPointReleased
        {
            get { return this.m_refCount == 0; }
        }

        /// <summary>
        /// Makes the call on every sink connected now, on a copy, since a handler may remove itself.
        /// </summary>
        public void Raise(Action<__cACMConverter> call)
        {
            foreach (__cACMConverter sink in new List<__cACMConverter>(this.m_sinks.Values))
            {
                call(sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(__cACMConverter).GUID)
            {
                throw new COMException("No connection point for this interface.", CONNECT_E_NOCONNECTION);
            }
            ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(this.m_connectionPoint);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        private static IntPtr MakeVtable()
        {
            IntPtr vtable = Marshal.AllocHGlobal(s_methods.Length * IntPtr.Size);
            for (int index = 0; index < s_methods.Length; index++)
            {
                Marshal.WriteIntPtr(vtable, index * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(s_methods[index]));
            }
            return vtable;
        }

        private static ConverterComponent Of(IntPtr self)
        {
            return (ConverterComponent)GCHandle.FromIntPtr(Marshal.ReadIntPtr(self, IntPtr.Size)).Target;
        }

        private static int QueryInterface(IntPtr self, ref Guid riid, out IntPtr ppv)
        {
            if (riid != new Guid("00000000-0000-0000-C000-000000000046") && riid != typeof(IConnectionPoint).GUID)
            {
                ppv = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            ppv = self;
            Of(self).m_refCount++;
            return S_OK;
        }

        private static int NotImplemented(IntPtr self, IntPtr ppOut)
        {
            return E_NOTIMPL;
        }

        private static int Advise(IntPtr self, IntPtr pUnkSink, out int pdwCookie)
        {
            ConverterComponent component = Of(self);
            pdwCookie = ++component.m_nextCookie;
            component.m_sinks.Add(pdwCookie, (__cACMConverter)Marshal.GetObjectForIUnknown(pUnkSink));
            return S_OK;
        }

        private static int Unadvise(IntPtr self, int dwCookie)
        {
            return Of(self).m_sinks.Remove(dwCookie) ? S_OK : CONNECT_E_NOCONNECTION;
        }
    }
}
