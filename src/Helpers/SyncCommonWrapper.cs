/*
 * Makes label creation for a transaction blocking: it starts the label step, polls its status
 * every 100 ms on a pool thread until ResultReady or later, then fetches the label results. A
 * one-minute default deadline ends the polling with a TimeoutException, and exceptions from the
 * task reach the caller unwrapped.
 */
using NormeTor.API.Enums;
using NormeTor.API.Exceptions;
using NormeTor.API.Objects;
using NormeTor.API.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NormeTor.API.Helpers
{
    public static class SyncCommonWrapper
    {
        public static LabelResult[] CreateLabelSync(this ICommon api, Guid transactionId, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                // Only the transaction id is sent; no request object is involved, which is why the
                // exception below has a null request.
                var stepId = api.CreateLabel(transactionId);
                var status = api.GetLabelStatus(transactionId, stepId);
                while (status < StepStatus.ResultReady)
                {
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    await Task.Delay(100, ct);
                    
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    status = api.GetLabelStatus(transactionId, stepId);
                }

                var result = api.GetLabelResult(transactionId, stepId);
                if (status == StepStatus.Success) return result;
                // A null or empty result array on failure skips the exception and returns null.
                if (result != null && result.Any())
                {
                    // Joins the non-null messages with "; ", so messages A and B with a null
                    // between them give "A; B"; the first label result becomes the response.
                    throw new LogicException(ExceptionCode.ExternalResponse, string.Join("; ", result.Where(x => x.ErrorMessage != null).Select(x => x.ErrorMessage)), transactionId, null, result.First());
                }

                return null;
            }, ct).ContinueWith(t =>
            {
                var aggregateException = t.Exception;
                if (aggregateException != null)
                {
                    var exception = aggregateException.InnerExceptions.FirstOrDefault()
                                    ?? aggregateException.InnerException
                                    ?? t.Exception;
                    throw exception;
                }

                if (t.Exception != null) throw t.Exception;
                if (t.IsCanceled) throw new TimeoutException();
                return t.Result;
            }).GetAwaiter().GetResult();
        }
    }
}
