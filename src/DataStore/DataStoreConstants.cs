/*
 * Defines GlobalStoreId, a fixed Guid shared as a reserved store id.
 */
using System;

namespace NormeTor.API.DataStore
{
    public static class DataStoreConstants
    {
        public static Guid GlobalStoreId = Guid.Parse("ffffffff-ffff-ffff-ffff-ffffffffffff");
    }
}
