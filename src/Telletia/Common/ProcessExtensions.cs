/*
 * Turns a child process's redirected standard output and error streams into UniRx sequences of
 * text lines. Each method turns on exit events, wraps the line event and the exit event as
 * observables, and ends the line sequence when the process exits. It drops null data and starts
 * asynchronous reading before returning.
 */
using System;
using System.Diagnostics;
using UniRx;

namespace Telletia.Common
{
    public static class ProcessExtensions
    {
        public static System.IObservable<string> StandardOutputObservable(this Process process)
        {
            // Without this, Exited is never raised, so TakeUntil would never end the sequence.
            process.EnableRaisingEvents = true;

            var outputEvent = Observable.FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(
                handler => new DataReceivedEventHandler(handler.Invoke),
                h => process.OutputDataReceived += h,
                h => process.OutputDataReceived -= h);

            var processExitEvent = Observable.FromEventPattern<EventHandler, EventArgs>(
                handler => new EventHandler(handler.Invoke),
                h => process.Exited += h,
                h => process.Exited -= h);

            // Null Data marks the stream closing, so it is filtered out instead of being emitted.
            var observableLog = outputEvent
                .TakeUntil(processExitEvent)
                .Where(e => e.EventArgs.Data != null)
                .Select(e => e.EventArgs.Data);

            // Reading starts before anyone subscribes, so lines raised before a subscription is
            // attached are not seen; the process must already be started with output redirected.
            process.BeginOutputReadLine();

            return observableLog;
        }

        public static System.IObservable<string> StandardErrorObservable(this Process process)
        {
            process.EnableRaisingEvents = true;

            var outputEvent = Observable.FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(
                handler => new DataReceivedEventHandler(handler.Invoke),
                h => process.ErrorDataReceived += h,
                h => process.ErrorDataReceived -= h);
            var processExitEvent = Observable.FromEventPattern<EventHandler, EventArgs>(
                handler => new EventHandler(handler.Invoke),
                h => process.Exited += h,
                h => process.Exited -= h);
            var observableLog = outputEvent
                .TakeUntil(processExitEvent)
                .Where(e => e.EventArgs.Data != null)
                .Select(e => e.EventArgs.Data);
            // The same precondition holds here: the error stream must be redirected and the
            // process started.
            process.BeginErrorReadLine();
            return observableLog;
        }
    }
}
