/*
 * Each test builds a ConverterComponent, takes the event provider from its Events property, joins
 * handlers and fires events through Raise, which calls every connected sink. The tests then check
 * what the handlers received, the component's SinkCount, and whether the connection point's
 * reference count has dropped to zero. One test instead checks that constructing the coclass
 * directly fails with DllNotFoundException.
 */
namespace ACM_Converter_AX.Tests
{
    using System;
    using System.Collections.Generic;
    using ACM_Converter_AX.Stubs;
    using Xunit;

    /// <summary>
    /// Joins the provider to the stand-in component the way the runtime joins it to the real one.
    /// </summary>
    public class EventProviderTests
    {
        [Fact]
        public void CreatingTheComponentReachesComActivation()
        {
            // There is no COM here, so the coclass gets as far as asking ole32 for the component.
            Assert.Throws<DllNotFoundException>(() => new cACMConverter());
        }

        [Fact]
        public void EachEventReachesItsHandlerWithItsValues()
        {
            ConverterComponent component = new ConverterComponent();
            __cACMConverter_Event converter = component.Events;
            // The list keeps call order, so the final Assert.Equal needs each event to reach its
            // own handler exactly once, in the order raised.
            List<string> received = new List<string>();
            converter.Progress += lPercent => received.Add("Progress " + lPercent);
            converter.Done += () => received.Add("Done");
            converter.Aborted += () => received.Add("Aborted");
            converter.Error += (lErrNum, sErrDescription) => received.Add("Error " + lErrNum + " " + sErrDescription);
            converter.TagCodecs += sTagName => received.Add("TagCodecs " + sTagName);
            converter.TagFormats += sTagFormat => received.Add("TagFormats " + sTagFormat);

            component.Raise(sink => sink.Progress(40));
            component.Raise(sink => sink.Done());
            component.Raise(sink => sink.Aborted());
            // Both Error arguments must arrive: 3 and "no such file" become "Error 3 no such
            // file".
            component.Raise(sink => sink.Error(3, "no such file"));
            component.Raise(sink => sink.TagCodecs("PCM"));
            component.Raise(sink => sink.TagFormats("8 kHz"));

            Assert.Equal(new[] { "Progress 40", "Done", "Aborted", "Error 3 no such file", "TagCodecs PCM", "TagFormats 8 kHz" }, received);
        }

        [Fact]
        public void RemovingHandlersEndsTheirConnections()
        {
            ConverterComponent component = new ConverterComponent();
            __cACMConverter_Event converter = component.Events;
            int progressCalls = 0;
            __cACMConverter_ProgressEventHandler progress = lPercent => progressCalls++;
            __cACMConverter_DoneEventHandler done = () => { };

            // Removing a Done handler that was never added, both before and after the Progress
            // adds, must leave the two Progress connections in place.
            converter.Done -= done;
            // Adding the same delegate twice makes two connections, hence the SinkCount of 2.
            converter.Progress += progress;
            converter.Progress += progress;
            converter.Done -= done;
            Assert.Equal(2, component.SinkCount);

            // One removal ends one connection, so the raise reaches a single sink, progressCalls
            // becomes 1, and the point is still referenced.
            converter.Progress -= progress;
            component.Raise(sink => sink.Progress(1));
            Assert.Equal(1, progressCalls);
            Assert.False(component.ConnectionPointReleased);

            converter.Progress -= progress;
            Assert.Equal(0, component.SinkCount);
            Assert.True(component.ConnectionPointReleased);

            // A handler added after the point was released connects again, and progressCalls goes
            // from 1 to 2.
            converter.Progress += progress;
            component.Raise(sink => sink.Progress(2));
            Assert.Equal(2, progressCalls);
            Assert.False(component.ConnectionPointReleased);
        }

        [Fact]
        public void DisposeEndsEveryConnectionAndReleasesThePoint()
        {
            ConverterComponent component = new ConverterComponent();
            __cACMConverter_Event converter = component.Events;
            bool called = false;
            converter.Done += () => called = true;
            converter.Error += (lErrNum, sErrDescription) => called = true;

            ((IDisposable)converter).Dispose();

            // Dispose ran with two sinks connected, so raising Done afterwards must not set
            // called, and no sink or reference may remain.
            component.Raise(sink => sink.Done());
            Assert.False(called);
            Assert.Equal(0, component.SinkCount);
            Assert.True(component.ConnectionPointReleased);
        }
    }
}
