// A short console program: it joins a handler to each of the component's six events, has the
// stand-in component (stubs/) raise the events named on the command line, then lets them go.
namespace ACM_Converter_AX.Example
{
    using System;
    using ACM_Converter_AX.Stubs;

    public static class Program
    {
        public static void Main(string[] args)
        {
            // Events is the event provider built in the constructor with this component as its
            // argument, so each handler joined through it connects to this component's connection
            // point.
            ConverterComponent component = new ConverterComponent();
            // On Windows: __cACMConverter_Event converter = new cACMConverter();
            __cACMConverter_Event converter = component.Events;
            // Each handler is kept in a local so the matching -= further down passes the very
            // delegate that was added, since removal is matched on the delegate.
            __cACMConverter_ProgressEventHandler progress = lPercent => Console.WriteLine("Progress " + lPercent + "%");
            __cACMConverter_DoneEventHandler done = () => Console.WriteLine("Done");
            __cACMConverter_AbortedEventHandler aborted = () => Console.WriteLine("Aborted");
            __cACMConverter_ErrorEventHandler error = (lErrNum, sErrDescription) => Console.WriteLine("Error " + lErrNum + ": " + sErrDescription);
            __cACMConverter_TagCodecsEventHandler tagCodecs = sTagName => Console.WriteLine("TagCodecs " + sTagName);
            __cACMConverter_TagFormatsEventHandler tagFormats = sTagFormat => Console.WriteLine("TagFormats " + sTagFormat);
            converter.Progress += progress;
            converter.Done += done;
            converter.Aborted += aborted;
            converter.Error += error;
            converter.TagCodecs += tagCodecs;
            converter.TagFormats += tagFormats;
            // Report prints how many sinks Advise has recorded and whether the connection point's
            // reference count has dropped to zero.
            Report(component, "handlers added");

            foreach (string arg in args)
            {
                // The count of 3 keeps any later colons in the last part: "Error:3:bad: file"
                // splits into "Error", "3" and "bad: file".
                string[] parts = arg.Split(new[] { ':' }, 3);
                // The event name is the text before the first colon and is matched
                // case-sensitively.
                switch (parts[0])
                {
                    case "Progress":
                        // Raise calls the lambda on a copy of the connected sinks, so
                        // "Progress:40" reaches the Progress handler with 40.
                        component.Raise(sink => sink.Progress(int.Parse(parts[1])));
                        break;
                    case "Done":
                        component.Raise(sink => sink.Done());
                        break;
                    case "Aborted":
                        component.Raise(sink => sink.Aborted());
                        break;
                    case "Error":
                        // With no third part, as in "Error:3", the description passed is the empty
                        // string.
                        component.Raise(sink => sink.Error(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : ""));
                        break;
                    case "TagCodecs":
                        component.Raise(sink => sink.TagCodecs(parts[1]));
                        break;
                    case "TagFormats":
                        component.Raise(sink => sink.TagFormats(parts[1]));
                        break;
                    default:
                        Console.WriteLine("unknown event: " + arg);
                        break;
                }
            }

            // Two handlers are removed before the first Report, so that count can be compared with
            // the one after all are removed.
            converter.Progress -= progress;
            converter.Done -= done;
            Report(component, "Progress and Done removed");
            converter.Aborted -= aborted;
            converter.Error -= error;
            converter.TagCodecs -= tagCodecs;
            converter.TagFormats -= tagFormats;
            Report(component, "all handlers removed");

            // Done is joined again after everything was removed, so the Dispose on the provider
            // below has a connection to end.
            converter.Done += done;
            Report(component, "Done added again");
            ((IDisposable)converter).Dispose();
            Report(component, "provider disposed");
        }

        private static void Report(ConverterComponent component, string step)
        {
            Console.WriteLine(step + ": " + component.SinkCount + " sink(s) connected, connection point " + (component.ConnectionPointReleased ? "released" : "held"));
        }
    }
}
