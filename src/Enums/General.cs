/*
 * Enumerations naming plugin kinds, supported features, processing steps, step statuses and
 * shipment tracking states.
 */
namespace NormeTor.API.Enums;

public enum Feature
{
    Advice=100,
    Shipment = 200,
    Waybill = 300,
    Pickup = 400,
    Label = 500,
    Tracking = 600,
    ReturnLabel = 700
}

public enum PluginType
{
    Carrier=0,
    Advice=10
}

/// <summary>
/// Each value equals the same-named Feature member's value; Feature.Tracking (600) has no matching
/// step.
/// </summary>
public enum Step
{
    Advice=100,
    Shipment = 200,
    Waybill = 300,
    Pickup = 400,
    Label = 500,
    ReturnLabel = 700
}

public enum StepStatus
{
    New=0,
    Processing=10,
    /// <summary>
    /// Numbered 15 so it falls between Processing (10) and Success (20).
    /// </summary>
    ResultReady=15,
    Success=20,
    Error=30
}

public enum TrackableObjectType
{
    Waybill=0
}

public enum TrackingStatus
{
    Unknown=0,
    LabelCreated=1,
    Shipped=2,
    NotDelivered=3,
    OutOfDelivery=4,
    Delivered=5,
    Return=6,
    Aviso=7,
    WaitingAtPoint=8,
    Lost=9,
    Canceled=10,
    OnTheWay=11
}
