using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {Waybill}")]
    public class WaybillResult : BaseResult
    {
        /// <summary>
        /// Main waybill number; extra waybills go in SubWaybills.
        /// </summary>
        [DataMember]
        public string? Waybill { get; set; }

        /// <summary>
        /// If plugin creates several ordinal waybills,
        /// primary waybill should be in SubWaybills[0]
        /// </summary>
        [DataMember]
        public string[]? SubWaybills { get; set; }
    }
}
