/*
 * Downloads an update archive and extracts its setup program to the path from
 * AppUtils.GetAppUpdateSetupPath(), reporting state and progress through the base controller's
 * callbacks. Callers set MessageTask first; Execute then starts ExecuteAsync, which races that
 * HTTP task against a text indicator loop. Stop cancels the one token source that both the
 * indicator and the copy loop watch.
 */
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Extensions;
using ServiceToolUart.Common.Utils;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Immutable;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ServiceToolUart.Controller
{
    public class DownloadController : AbstractController
    {
        /// <summary>
        /// Must be assigned before Execute; ExecuteAsync awaits it and reads its Result.
        /// </summary>
        public Task<HttpResponseMessage> MessageTask { get; set; }

        /// <summary>
        /// Buffer size passed to CopyToAsync for each copy call.
        /// </summary>
        private readonly int bufferSize = 81920; // default 81920 == 80KB
        /// <summary>
        /// One source for the whole instance and never reset, so once Stop cancels it, every later
        /// run of this instance sees cancellation.
        /// </summary>
        private readonly CancellationTokenSource cancellationTokenSource = new();

        public DownloadController() { }

        /// <summary>
        /// Reports Standby, then fires ExecuteAsync without awaiting; any exception it throws is
        /// reported as Error by the faulted-only continuation.
        /// </summary>
        public override void Execute()
        {
            OnProcessStateChange(ProcessState.Standby);
            ExecuteAsync().ContinueWith(task =>
            {
                OnProcessStateChange(ProcessState.Error, task.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        public async Task ExecuteAsync()
        {
            // Linked to the main source so that either Stop or the line after WhenAny ends the
            // indicator loop.
            var indicatorTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token);
            var indicatorTask = Task.Run(() =>
            {
                // Cycles through four text steps, 500 ms apart, checking cancellation before each
                // step so a stop takes effect within about half a second.
                for (; ; )
                {
                    if (indicatorTokenSource.Token.IsCancellationRequested) break;
                    OnProcessStateChange(ProcessState.Running, "downloading");
                    Thread.Sleep(500);
                    if (indicatorTokenSource.Token.IsCancellationRequested) break;
                    OnProcessStateChange(ProcessState.Running, "downloading.");
                    Thread.Sleep(500);
                    if (indicatorTokenSource.Token.IsCancellationRequested) break;
                    OnProcessStateChange(ProcessState.Running, "downloading..");
                    Thread.Sleep(500);
                    if (indicatorTokenSource.Token.IsCancellationRequested) break;
                    OnProcessStateChange(ProcessState.Running, "downloading...");
                    Thread.Sleep(500);
                }
            }, indicatorTokenSource.Token);

            // The indicator only finishes when cancelled, so WhenAny returns the indicator task
            // only after Stop has been called before the response arrived.
            var task = await Task.WhenAny(MessageTask, indicatorTask);
            indicatorTokenSource.Cancel();


            // The indicator is a plain Task, so the cast yields null exactly when the indicator
            // won the race.
            var message = task as Task<HttpResponseMessage>;
            if (message != null)
            {
                if (cancellationTokenSource.Token.IsCancellationRequested)
                {
                    OnProcessStateChange(ProcessState.Cancel);
                }
                // Exception is checked first, so Result is never read from a faulted task.
                if (message.Exception == null && message.Result.IsSuccessStatusCode)
                {
                    var canceled = false;
                    OnProgressChange(0);
                    OnProcessStateChange(ProcessState.Running, $"downloading 0 / {message.Result.Content.Headers.ContentLength} bytes (0%)");
                    using (var resStream = await message.Result.Content.ReadAsStreamAsync())
                    {
                        using (var zip = new ZipFile(resStream))
                        {
                            using (var downloadStream = System.IO.File.Create(AppUtils.GetAppUpdateSetupPath()))
                            {
                                foreach (ZipEntry zipEntry in zip)
                                {
                                    // Only entries whose name passes IsKeyEnd("setup.exe") are
                                    // written, and all of them go into the same output file.
                                    if (zipEntry.Name.IsKeyEnd("setup.exe"))
                                    {
                                        using (var zeStream = zip.GetInputStream(zipEntry))
                                        {
                                            while (zeStream.Position < zeStream.Length)
                                            {
                                                if (cancellationTokenSource.Token.IsCancellationRequested)
                                                {
                                                    OnProcessStateChange(ProcessState.Cancel);
                                                    canceled = true;
                                                    break;
                                                }

                                                // The loop repeats until the entry stream's position
                                                // reaches its length, checking for cancellation
                                                // before each copy.
                                                await zeStream.CopyToAsync(downloadStream, bufferSize);

                                                // For example, position 40960 of 81920 gives 0.5,
                                                // reported as 50.
                                                var progress = (double)zeStream.Position / zeStream.Length;
                                                OnProgressChange((int)(progress * 100));
                                                OnProcessStateChange(ProcessState.Running, $"downloading {zeStream.Position} / {message.Result.Content.Headers.ContentLength} bytes ({(int)(progress * 100)}%)");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A cancelled copy leaves a partial file, so it is deleted and Completed is
                    // not reported.
                    if (canceled)
                    {
                        System.IO.File.Delete(AppUtils.GetAppUpdateSetupPath());
                        return;
                    }
                    OnProcessStateChange(ProcessState.Completed);
                }
                else
                {
                    OnProcessStateChange(ProcessState.Error, message.Exception);
                }
            }
            else
            {
                // Reached only when Stop ended the indicator before the HTTP response completed.
                OnProcessStateChange(ProcessState.Cancel);
            }
        }

        public override void Stop()
        {
            // Cancels before base.Stop so the indicator and copy loops see the request.
            cancellationTokenSource.Cancel();
            base.Stop();
        }
    }
}
