/*
 * Turns the step calls of an IAdvice into blocking extension methods. Each one starts a step, gets
 * back a step id, then polls that step's status every 100 ms on a pool thread until the status
 * reaches ResultReady or higher, and fetches the result under the same transaction and step id. A
 * token source made per call from the timeout, one minute unless one is given, bounds the polling,
 * and running out of time reaches the caller as a TimeoutException. A final status other than
 * Success throws LogicException when a result exists, except for pickup lists, and otherwise
 * returns null. The caller's thread waits until the outcome is known.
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
    /// <summary>
    /// Static so its methods can act as extensions on IAdvice; it holds no state, and every call
    /// builds its own token source and task.
    /// </summary>
    public static class SyncAdviceWrapper
    {
        /// <summary>
        /// Starts a pre-advice step for the order and blocks until it ends. With no timeout the
        /// deadline is 60000 ms, so at most about 600 waits of 100 ms can pass before a
        /// TimeoutException.
        /// </summary>
        public static AdviceResult PreAdviceOrderSync(this IAdvice api, Guid transactionId, Order order, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            // The timeout is cast to int milliseconds, so it must fit in an int and be
            // non-negative apart from -1 (infinite); one minute gives 60000. The source is disposed
            // on return, once the polling task has ended.
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            // Task.Run with the token: if the token fires before the task starts, the task is
            // cancelled rather than run, and the continuation below reports a timeout.
            return Task.Run(async () =>
            {
                // The step id returned here ties the later status and result calls to this
                // request; both also reuse the same transaction id.
                var stepId = api.PreAdviceOrder(transactionId, order);
                // Status is read once before the loop, so a step that is already finished returns
                // without any delay.
                var status = api.GetPreAdviceOrderStatus(transactionId, stepId);
                // Relies on the enum order: any status below ResultReady counts as still running,
                // and the loop leaves on ResultReady or any later value.
                while (status < StepStatus.ResultReady)
                {
                    // Checked before waiting so an expired deadline stops the loop without another
                    // 100 ms pause.
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    // Cancellation here ends the task as cancelled, which the continuation below
                    // reports as a TimeoutException.
                    await Task.Delay(100, ct);

                    // Catches a deadline that passes just as the delay ends normally, so no extra
                    // status call is made after it.
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    // The API calls take no token, so a slow status call is not cut short; the
                    // deadline is only checked between calls.
                    status = api.GetPreAdviceOrderStatus(transactionId, stepId);
                }

                // The result is fetched for every final status, because the failure branch below
                // needs its ErrorMessage.
                var result = api.GetPreAdviceResult(transactionId, stepId);
                // Only Success returns the result; ResultReady itself or any other final status
                // goes to the failure branches.
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    // Carries the transaction id, the order as request and the fetched result as
                    // response, so a caller can inspect the external error.
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, order, result);
                }
                // Null therefore means either a failed step with no result or, from the Success
                // line above, a success whose result was null.
                return null;
            }, ct).ContinueWith(t =>
            {
                var aggregateException = t.Exception;
                if (aggregateException != null)
                {
                    // The first inner exception is the one thrown in the task, such as the
                    // TimeoutException from the loop or an exception from an API call; the
                    // fallbacks only apply when that list is empty.
                    var exception = aggregateException.InnerExceptions.FirstOrDefault()
                                    ?? aggregateException.InnerException
                                    ?? t.Exception;
                    // Rethrowing here makes the continuation faulted; GetResult below hands the
                    // exception itself to the caller, not wrapped in an AggregateException.
                    throw exception;
                }

                if (t.Exception != null) throw t.Exception;
                // A cancelled task means the deadline passed; this continuation is not bound to ct,
                // so it always runs and reports it as a timeout.
                if (t.IsCanceled) throw new TimeoutException();
                return t.Result;
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same blocking poll as PreAdviceOrderSync, but starts an advice step and reads advice
        /// status and result; failures throw LogicException with the order as request.
        /// </summary>
        public static AdviceResult AdviceOrderSync(this IAdvice api, Guid transactionId, Order order, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                var stepId = api.AdviceOrder(transactionId, order);
                var status = api.GetAdviceOrderStatus(transactionId, stepId);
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

                    status = api.GetAdviceOrderStatus(transactionId, stepId);
                }

                var result = api.GetAdviceResult(transactionId, stepId);
                // Success returns the advice result, possibly null; any other final status falls
                // through to the failure checks.
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, order, result);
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

        /// <summary>
        /// Blocks on a cancel step for the order, using the cancel status and cancel result calls;
        /// timeout and failure handling match the two advice methods above.
        /// </summary>
        public static AdviceResult AdviceOrderCancelSync(this IAdvice api, Guid transactionId, Order order, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                var stepId = api.AdviceOrderCancel(transactionId, order);
                var status = api.GetAdviceOrderCancelStatus(transactionId, stepId);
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

                    status = api.GetAdviceOrderCancelStatus(transactionId, stepId);
                }

                var result = api.GetAdviceCancelResult(transactionId, stepId);
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, order, result);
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

        /// <summary>
        /// Forwards unchanged to GetPickupListSync, so it blocks in the same way and shares its
        /// one-minute default.
        /// </summary>
        public static PickupListResult[] GetPickupList(this IAdvice api, Guid transactionId, Shipment shipment, TimeSpan? timeout = null)
        {
            return GetPickupListSync(api, transactionId, shipment, timeout);
        }

        /// <summary>
        /// Polls the pickup-dates step for a shipment and returns its results. Unlike the other
        /// methods, a failed step never throws LogicException: any final status other than Success
        /// returns null, even when results were fetched.
        /// </summary>
        public static PickupListResult[] GetPickupListSync(this IAdvice api, Guid transactionId, Shipment shipment, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                var stepId = api.GetPickupDates(transactionId, shipment);
                var status = api.GetPickupDatesStatus(transactionId, stepId);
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

                    status = api.GetPickupDatesStatus(transactionId, stepId);
                }

                // The fetched array is discarded on failure, so its error details do not reach the
                // caller.
                var result = api.GetPickupDatesResult(transactionId, stepId);
                if (status == StepStatus.Success) return result;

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

        /// <summary>
        /// Blocks on a pickup selection; the PickupSelect value is both the step input and the
        /// request stored on a LogicException.
        /// </summary>
        public static PickupResult SelectPickupSync(this IAdvice api, Guid transactionId, PickupSelect date, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                var stepId = api.SelectPickup(transactionId, date);
                var status = api.GetPickupStatus(transactionId, stepId);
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

                    status = api.GetPickupStatus(transactionId, stepId);
                }

                var result = api.GetPickup(transactionId, stepId);
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, date, result);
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
