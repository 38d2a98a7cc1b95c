/*
 * Turns a child process's redirected standard output and error streams into UniRx sequences of
 * text lines. Each method turns on exit events, wraps the line event as an observable, and ends
 * the line sequence at the end of the stream (null data), replaying the lines to each subscriber.
 * It starts asynchronous reading before returning.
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
            // Lets callers be told of the exit through Exited.
            process.EnableRaisingEvents = true;

            var outputEvent = Observable.FromEventPattern<DataReceivedEventHandler, DataReceivedEventArgs>(
                handler => new DataReceivedEventHandler(handler.Invoke),
                h => process.OutputDataReceived += h,
                h => process.OutputDataReceived -= h);

            // Null Data marks the stream closing, after the last line even once the process has
            // exited, so it ends the sequence instead of being emitted.
            var observableLog = outputEvent
                .TakeWhile(e => e.EventArgs.Data != null)
                .Select(e => e.EventArgs.Data)
                .Replay();
            observableLog.Connect();

            // Reading starts before anyone subscribes; the lines are replayed to each subscriber,
            // so none is lost. The process must already be started with output redirected.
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
            var observableLog = outputEvent
                .TakeWhile(e => e.EventArgs.Data != null)
                .Select(e => e.EventArgs.Data)
                .Replay();
            observableLog.Connect();
            // The same precondition holds here: the error stream must be redirected and the
            // process started.
            process.BeginErrorReadLine();
            return observableLog;
        }
    }
}
