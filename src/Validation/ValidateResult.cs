/*
 * Lists validation outcomes; Valid is the first member, with value zero, so
 * default(ValidateResult) is Valid.
 */
namespace NormeTor.API.Validation
{
    public enum ValidateResult
    {
        Valid,
        ValueIsMissing,
        ValueTooSmall,
        ValueTooLarge,
        TooFewElementsInCollection,
        TooManyElementsInCollection,
        ValueTooShort,
        ValueTooLong,
        ValueDontMatchPattern,
        ValueDontMatchAvailableValues,
        NotSupported
    }
}
