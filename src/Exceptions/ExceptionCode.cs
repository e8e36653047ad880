/*
 * Numeric codes classifying exception causes such as validation, state or missing data.
 */
namespace NormeTor.API.Exceptions;

public enum ExceptionCode
{
    ExternalResponse =0,
    VariableNotDefined=1,
    NoResponse=2,
    MissingData=3,
    Validation=4,
    State=5
}
