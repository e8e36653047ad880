/*
 * Offers blocking versions of the ICarriers step calls for shipments, waybills, pickup dates,
 * pickup selection and waybill tracking. Each method starts a step, keeps the returned step id,
 * and on a pool thread polls that step's status every 100 ms until it reaches ResultReady or
 * beyond, then fetches the result under the same transaction and step id. A token source built per
 * call from the timeout, one minute by default, ends the polling with a TimeoutException. Success
 * returns the result; other final statuses throw LogicException when a result exists, except for
 * the pickup list, which returns null instead. The caller's thread waits on the task until it
 * finishes.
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
    /// Holds no fields; every method creates and disposes its own CancellationTokenSource, so
    /// concurrent calls do not share a deadline.
    /// </summary>
    public static class SyncCarrierExtensions
    {
        /// <summary>
        /// Fetch shipment synchronously.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="order">Order</param>
        /// <param name="timeout">A custom timeout. Default is 1 minute</param>
        /// <returns>Shipment</returns>
        public static ShipmentResult CreateShipmentSync(this ICarriers api, Guid transactionId, Order order, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            // The timeout becomes whole milliseconds as an int, so 1.5 ms becomes 1; a value below
            // -1 ms makes this constructor throw ArgumentOutOfRangeException before any API call,
            // and -1 ms means no deadline.
            using var cts = new CancellationTokenSource((int) timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            // Running the loop on a pool thread and waiting on it with GetAwaiter().GetResult()
            // keeps the public method synchronous.
            return Task.Run(async () =>
            {
                // The returned step id identifies the shipment step for all later status and
                // result calls.
                var stepId = api.CreateShipment(transactionId, order);
                var status = api.GetShipmentStatus(transactionId, stepId);
                // Any status ordered before ResultReady is treated as pending; ResultReady and all
                // later values end the loop.
                while (status < StepStatus.ResultReady)
                {
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    // A timeout during this wait cancels the task, which the continuation reports
                    // as a TimeoutException.
                    await Task.Delay(100, ct);
                    
                    // Second check after the delay, so a deadline reached as the wait ends stops
                    // the loop before another status call.
                    if (ct.IsCancellationRequested)
                    {
                        throw new TimeoutException();
                    }

                    // This call is made without the token, so it runs to completion even if the
                    // deadline passes while it is in progress.
                    status = api.GetShipmentStatus(transactionId, stepId);
                }

                // Fetched before the status check so the failure branch can use its ErrorMessage.
                var result = api.GetShipment(transactionId, stepId);
                // Only Success counts; a ResultReady status or other final value goes to the
                // failure branch.
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    // The order is stored as the request and the shipment result as the response,
                    // with the transaction id, on the LogicException.
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, order, result);
                }

                // A failed step with no result returns null, so callers get null both here and
                // when Success brings a null result.
                return null;
            }, ct).ContinueWith(t =>
            {
                var aggregateException = t.Exception;
                if (aggregateException != null)
                {
                    // Takes the exception actually thrown inside the task, so a TimeoutException
                    // or LogicException reaches the caller as itself rather than inside an
                    // AggregateException.
                    var exception = aggregateException.InnerExceptions.FirstOrDefault()
                                    ?? aggregateException.InnerException
                                    ?? t.Exception;
                    throw exception;
                }

                if (t.Exception != null) throw t.Exception;
                // Deadline-driven cancellation of Task.Delay or of the pending Task.Run lands here
                // and is reported as a timeout.
                if (t.IsCanceled) throw new TimeoutException();
                return t.Result;
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Fetch waybill synchronously.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="shipment">Shipment</param>
        /// <param name="timeout">A custom timeout. Default is 1 minute</param>
        /// <returns>Waybill</returns>
        public static WaybillResult CreateWaybillSync(this ICarriers api, Guid transactionId, Shipment shipment, TimeSpan? timeout = null)
        {
            // Same flow as CreateShipmentSync, driven by waybill calls and with the shipment as
            // the step input and as the exception's request.
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int) timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                // Starts waybill creation for the shipment; the step id it returns is polled with
                // GetWaybillStatus.
                var stepId = api.CreateWaybill(transactionId, shipment);
                var status = api.GetWaybillStatus(transactionId, stepId);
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

                    status = api.GetWaybillStatus(transactionId, stepId);
                }

                var result = api.GetWaybill(transactionId, stepId);
                // Any other final status either throws below or returns result, which is null at
                // that point.
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId, shipment, result);
                }

                return result;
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
        /// Get pickup list.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="shipment">Shipment</param>
        /// <param name="timeout">Timeout. Default 1 minute</param>
        /// <returns>Pickup List</returns>
        public static PickupListResult[] GetPickupList(this ICarriers api, Guid transactionId, Shipment shipment, TimeSpan? timeout = null)
        {
            // Only forwards to GetPickupListSync with the same arguments, including a null timeout
            // that becomes one minute there.
            return GetPickupListSync(api, transactionId, shipment, timeout);
        }

        /// <summary>
        /// Get pickup list.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="shipment">Shipment</param>
        /// <param name="timeout">Timeout. Default 1 minute</param>
        /// <returns>Pickup List</returns>
        public static PickupListResult[] GetPickupListSync(this ICarriers api, Guid transactionId, Shipment shipment, TimeSpan? timeout = null)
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

                // The results array is fetched even on failure but then dropped; any final status
                // other than Success returns null and raises no LogicException.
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
        /// Select a pickup.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="date">Pickup Date</param>
        /// <param name="timeout">Timeout. Default 1 minute</param>
        /// <returns>Pickup Result</returns>
        public static PickupResult SelectPickupSync(this ICarriers api, Guid transactionId, PickupSelect date, TimeSpan? timeout = null)
        {
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int)timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                // Starts the selection with the chosen PickupSelect; the same value goes into a
                // LogicException as its request if the step fails.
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

                // Fetched under the same transaction and step id as the polling, and read whatever
                // the final status is.
                var result = api.GetPickup(transactionId, stepId);
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage,
                        transactionId, date, result);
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
        /// Track a waybill.
        /// </summary>
        /// <param name="api">Carriers</param>
        /// <param name="transactionId">Transaction Id</param>
        /// <param name="query">Query</param>
        /// <param name="timeout">Timeout. Default 1 minute</param>
        /// <returns>Tracking Result</returns>
        public static TrackingWaybillResult TrackingWaybillSync(this ICarriers api, Guid transactionId, TrackingQuery query, TimeSpan? timeout = null)
        {
            // With the one-minute default, polling stops after at most about 600 waits of 100 ms;
            // a timeout of five minutes, 300000 ms, allows about 3000.
            timeout ??= TimeSpan.FromMinutes(1);
            using var cts = new CancellationTokenSource((int) timeout.Value.TotalMilliseconds);
            var ct = cts.Token;

            return Task.Run(async () =>
            {
                // Starts tracking for the query; the step id returned is polled with the tracking
                // status call.
                var stepId = api.TrackingWaybill(transactionId, query);
                var status = api.GetTrackingWaybillStatus(transactionId, stepId);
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

                    status = api.GetTrackingWaybillStatus(transactionId, stepId);
                }

                // Tracking results follow the same rule as the other steps: Success returns them,
                // while ResultReady or later values other than Success do not.
                var result = api.GetTrackingWaybill(transactionId, stepId);
                if (status == StepStatus.Success) return result;
                if (result != null)
                {
                    // The tracking query is stored as the request, alongside the transaction id
                    // and the tracking result.
                    throw new LogicException(ExceptionCode.ExternalResponse, result.ErrorMessage, transactionId,
                        query, result);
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
