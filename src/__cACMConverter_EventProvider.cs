/*
 * Wraps a COM object's connection point so that .NET handlers can subscribe to its six events:
 * Progress, Done, Aborted, Error, TagCodecs and TagFormats. The first add_ call runs Init, which
 * asks the container for the connection point and creates the helper list. Each add_ call then
 * advises a new sink helper that carries the handler and keeps that helper with its cookie. Each
 * remove_ call finds the first helper holding an equal handler, unadvises it by its cookie, and
 * releases the connection point when that helper was the last one in the list. All of these calls,
 * and Finalize, lock on the same instance, so the connection point and the list change together.
 */
namespace ACM_Converter_AX
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    #pragma warning disable 108
    
    
    /// <summary>
    /// 	Event implementation for connectionpoint: __cACMConverter
    /// </summary>
    internal sealed partial class __cACMConverter_EventProvider : __cACMConverter_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and used only by Init to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one helper per add_ call, for all six events in the same list; it is null before
        /// the first add_ and after the connection point is released.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add_ call. Its being null is what makes add_ run Init, so after a
        /// release the next add_ looks the connection point up again.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        public __cACMConverter_EventProvider(object pContainer)
        {
            // The cast happens here, so an object that does not implement
            // IConnectionPointContainer fails at construction, not at the first subscription.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pContainer));
        }
        
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // Identifies the outgoing event interface whose connection point is requested from the
            // container.
            System.Guid eventInterfaceId = new System.Guid(new byte[] {
                        120,
                        95,
                        47,
                        233,
                        218,
                        42,
                        89,
                        68,
                        165,
                        85,
                        38,
                        207,
                        253,
                        147,
                        119,
                        179});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // A fresh list replaces any old one; Init runs only while m_ConnectionPoint is null,
            // and every release path clears both fields together.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        public void add_Progress(__cACMConverter_ProgressEventHandler handler)
        {
			// One lock on this instance serialises all add_, remove_ and Finalize calls, so Init
			// cannot run twice at once and the list does not change during a search.
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				// Advise registers the helper as a sink and returns the cookie that Unadvise later
				// needs; if Advise throws, the helper is never added to the list.
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_ProgressDelegate = handler;
				// Adding the same handler twice makes two helpers with two cookies, and each
				// remove_ call takes away only one of them.
				this.m_aEventSinkHelpers.Add(helper);
			}
        }

        public void remove_Progress(__cACMConverter_ProgressEventHandler handler)
        {
			lock(this)
			{ 
				// The list is null when nothing was ever added or the connection point has been
				// released, so removing then does nothing.
				if ((this.m_aEventSinkHelpers != null))
				{
					// count is read before RemoveAt, so it still includes the helper being
					// removed. For example, with one Progress and one Done helper, removing the
					// Progress one sees count 2 and keeps the connection point; removing the Done
					// one afterwards sees count 1 and releases it.
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Only helpers holding a Progress handler can match, because helpers for
						// the other events leave this field null. A handler that is not found
						// leaves everything unchanged.
						if (((helper.m_ProgressDelegate != null) 
									&& helper.m_ProgressDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// All events share one list, so the connection point is released only
							// when the last helper of any event goes, not the last helper of this
							// event.
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							// Stopping at the first match removes a single subscription. It also
							// avoids reading past the list, which is now one shorter than count.
							break;
						}
					}
				}
			}
        }

        public void add_Done(__cACMConverter_DoneEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Follows the same steps as add_Progress; only the delegate field set on the
				// helper differs, and remove_Done matches on that field.
				helper.m_DoneDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
        }

        public void remove_Done(__cACMConverter_DoneEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_aEventSinkHelpers != null))
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Matches only helpers whose Done field holds an equal delegate; the rest
						// follows remove_Progress step for step, including the shared-list release
						// rule.
						if (((helper.m_DoneDelegate != null) 
									&& helper.m_DoneDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
        }

        public void add_Aborted(__cACMConverter_AbortedEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Same steps as add_Progress, with the handler stored in the Aborted field that
				// remove_Aborted searches.
				helper.m_AbortedDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
        }

        public void remove_Aborted(__cACMConverter_AbortedEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_aEventSinkHelpers != null))
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Only helpers made by add_Aborted have this field set; the count and
						// release logic is the same as in remove_Progress.
						if (((helper.m_AbortedDelegate != null) 
									&& helper.m_AbortedDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
        }

        public void add_Error(__cACMConverter_ErrorEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Same steps as add_Progress, with the handler stored in the Error field that
				// remove_Error searches.
				helper.m_ErrorDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
        }
        
        public void remove_Error(__cACMConverter_ErrorEventHandler handler)
        {
            lock(this)
			{ 
				if ((this.m_aEventSinkHelpers != null))
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Only helpers made by add_Error have this field set; the count and
						// release logic is the same as in remove_Progress.
						if (((helper.m_ErrorDelegate != null) 
									&& helper.m_ErrorDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
        }

        public void add_TagCodecs(__cACMConverter_TagCodecsEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Same steps as add_Progress, with the handler stored in the TagCodecs field that
				// remove_TagCodecs searches.
				helper.m_TagCodecsDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
        }

        public void remove_TagCodecs(__cACMConverter_TagCodecsEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_aEventSinkHelpers != null))
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Only helpers made by add_TagCodecs have this field set; the count and
						// release logic is the same as in remove_Progress.
						if (((helper.m_TagCodecsDelegate != null) 
									&& helper.m_TagCodecsDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
        }

        public void add_TagFormats(__cACMConverter_TagFormatsEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_ConnectionPoint == null))
				{
					this.Init();
				}
				__cACMConverter_SinkHelper helper = new __cACMConverter_SinkHelper();
				int cookie = 0;
				this.m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Same steps as add_Progress, with the handler stored in the TagFormats field that
				// remove_TagFormats searches.
				helper.m_TagFormatsDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
        }

        public void remove_TagFormats(__cACMConverter_TagFormatsEventHandler handler)
        {
			lock(this)
			{ 
				if ((this.m_aEventSinkHelpers != null))
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Only helpers made by add_TagFormats have this field set; the count and
						// release logic is the same as in remove_Progress.
						if (((helper.m_TagFormatsDelegate != null) 
									&& helper.m_TagFormatsDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if ((count <= 1))
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
        }
        
        // C# does not take add_X and remove_X as event accessors, so each event of the interface
        // is implemented explicitly and hands on to them.
        event __cACMConverter_ProgressEventHandler __cACMConverter_Event.Progress
        {
            add { this.add_Progress(value); }
            remove { this.remove_Progress(value); }
        }

        event __cACMConverter_DoneEventHandler __cACMConverter_Event.Done
        {
            add { this.add_Done(value); }
            remove { this.remove_Done(value); }
        }

        event __cACMConverter_AbortedEventHandler __cACMConverter_Event.Aborted
        {
            add { this.add_Aborted(value); }
            remove { this.remove_Aborted(value); }
        }

        event __cACMConverter_ErrorEventHandler __cACMConverter_Event.Error
        {
            add { this.add_Error(value); }
            remove { this.remove_Error(value); }
        }

        event __cACMConverter_TagCodecsEventHandler __cACMConverter_Event.TagCodecs
        {
            add { this.add_TagCodecs(value); }
            remove { this.remove_TagCodecs(value); }
        }

        event __cACMConverter_TagFormatsEventHandler __cACMConverter_Event.TagFormats
        {
            add { this.add_TagFormats(value); }
            remove { this.remove_TagFormats(value); }
        }

        /// <summary>
        /// Ends every connection still held and releases the connection point, under the same lock
        /// as add_ and remove_; both fields are then null, so a later add_ call runs Init again.
        /// </summary>
        public void Finalize()
        {
			lock(this)
			{
				if ((this.m_ConnectionPoint != null))
				{
					// The list is non-null here because Init sets it whenever it sets the
					// connection point, and every release path clears both fields.
					int count = this.m_aEventSinkHelpers.Count;
					for (int index = 0; (index < count); index = (index + 1))
					{
						__cACMConverter_SinkHelper helper = ((__cACMConverter_SinkHelper)(this.m_aEventSinkHelpers[index]));
						// Helpers are unadvised in the order they were added; the list itself is
						// not emptied but is dropped with the field below.
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
        }

        public void Dispose()
        {
            // Runs the same teardown as Finalize, so calling Dispose after all handlers have been
            // removed finds a null connection point and does nothing.
            this.Finalize();
            // Removes the object from the runtime's finalization queue, since the teardown has
            // already run.
            System.GC.SuppressFinalize(this);
        }
    }
    
    #pragma warning restore 108
}
