/*
 * Lists the thirty counter names of the public sync history as string constants, each equal to the
 * name of its field, so code can match a counter's Name against a constant instead of a literal.
 */
namespace JalneBex.ServiceModelPublic
{
    /// <summary>
    /// The names under which the public sync history service reports the counters of a workflow
    /// step run (QCSyncHistoryStepCounter.Name); each name is its constant's own name.
    /// </summary>
    public static class QCCounterNames
    {
        /// <summary>
        /// Being const, these values are compiled into every assembly that uses them; changing one
        /// needs those assemblies rebuilt, or they keep matching the old text.
        /// </summary>
        public const string ProcessedSrcObj = "ProcessedSrcObj";
        public const string ProccessedTgtObj = "ProccessedTgtObj";
        public const string SrcObjOutOfScope = "SrcObjOutOfScope";
        public const string TgtObjOutOfScope = "TgtObjOutOfScope";
        /// <summary>
        /// Most names come in Src and Tgt pairs; ObjToProvision through DeprovisionRequestErrors
        /// and ProvisionedObj through DeprovisionErrors have no side.
        /// </summary>
        public const string MappedSrcObj = "MappedSrcObj";
        public const string MappedTgtObj = "MappedTgtObj";
        public const string NotMappedSrcObj = "NotMappedSrcObj";
        public const string NotMappedTgtObj = "NotMappedTgtObj";
        public const string SrcObjToMap = "SrcObjToMap";
        public const string TgtObjToMap = "TgtObjToMap";
        public const string SrcAmbiguities = "SrcAmbiguities";
        public const string TgtAmbiguities = "TgtAmbiguities";
        public const string SrcObjToUnmap = "SrcObjToUnmap";
        public const string TgtObjToUnmap = "TgtObjToUnmap";
        public const string ObjToProvision = "ObjToProvision";
        public const string ObjToUpdate = "ObjToUpdate";
        public const string ObjToDeprovision = "ObjToDeprovision";
        /// <summary>
        /// Provision, update and deprovision have four names each: an ObjTo count, a RequestErrors
        /// count and, further down, a done count with an Errors count.
        /// </summary>
        public const string ProvisionRequestErrors = "ProvisionRequestErrors";
        public const string UpdateRequestErrors = "UpdateRequestErrors";
        public const string DeprovisionRequestErrors = "DeprovisionRequestErrors";
        /// <summary>
        /// All thirty values are distinct, so a Name matches at most one constant; these ThisRun
        /// names differ from MappedSrcObj and MappedTgtObj above.
        /// </summary>
        public const string SrcObjMappedThisRun = "SrcObjMappedThisRun";
        public const string TgtObjMappedThisRun = "TgtObjMappedThisRun";
        public const string SrcObjUnmappedThisRun = "SrcObjUnmappedThisRun";
        public const string TgtObjUnmappedThisRun = "TgtObjUnmappedThisRun";
        public const string ProvisionedObj = "ProvisionedObj";
        public const string ProvisionErrors = "ProvisionErrors";
        public const string UpdatedObj = "UpdatedObj";
        public const string UpdateErrors = "UpdateErrors";
        public const string DeprovisionedObj = "DeprovisionedObj";
        public const string DeprovisionErrors = "DeprovisionErrors";
    }
}
