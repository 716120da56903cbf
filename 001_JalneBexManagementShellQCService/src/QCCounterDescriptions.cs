/*
 * Maps each sync counter name from QCCounterNames to a readable English description. A static
 * constructor fills a single dictionary with thirty fixed pairs before the class is first used.
 * GetCounterDescription looks a name up and returns null when the name is unknown. The
 * QCObjectCategory and QCSyncHistoryDetailsRecord wrappers call it to fill their
 * ObjectCategoryDescription.
 */
using System.Collections.Generic;

using JalneBex.ServiceModel.Internal;
using JalneBex.ServiceModelPublic;

namespace JalneBex.ManagementShell.QCServiceClient
{
    public static class QCCounterDescriptions
    {
        /// <summary>
        /// Text for the processed and out-of-scope counters. Each constant is paired with the
        /// QCCounterNames entry of the same name in the static constructor.
        /// </summary>
        private const string ProcessedSrcObjDescription = "Processed objects in source";
        private const string ProccessedTgtObjDescription = "Processed objects in target";
        private const string SrcObjOutOfScopeDescription = "Objects out of scope in source";
        private const string TgtObjOutOfScopeDescription = "Objects out of scope in target";

        /// <summary>
        /// Text for the mapping-state counters, each kept as a source and target pair.
        /// </summary>
        private const string MappedSrcObjDescription = "Mapped objects in source";
        private const string MappedTgtObjDescription = "Mapped objects in target";
        private const string NotMappedSrcObjDescription = "Not mapped objects in source";
        private const string NotMappedTgtObjDescription = "Not mapped objects in target";
        private const string SrcObjToMapDescription = "Objects to map in source";
        private const string TgtObjToMapDescription = "Objects to map in target";
        private const string SrcAmbiguitiesDescription = "Ambiguities in source";
        private const string TgtAmbiguitiesDescription = "Ambiguities in target";
        private const string SrcObjToUnmapDescription = "Objects to unmap in source";
        private const string TgtObjToUnmapDescription = "Objects to unmap in target";

        /// <summary>
        /// Text for pending provisioning, update and deprovisioning requests and for their request
        /// errors.
        /// </summary>
        private const string ObjToProvisionDescription = "Objects to be provisioned";
        private const string ObjToUpdateDescription = "Objects to be updated";
        private const string ObjToDeprovisionDescription = "Objects to be deprovisioned";
        private const string ProvisionRequestErrorsDescription = "Provisioning request errors";
        private const string UpdateRequestErrorsDescription = "Updating request errors";
        private const string DeprovisionRequestErrorsDescription = "Deprovisioning request errors";

        /// <summary>
        /// Text for counters limited to the mapping changes made in the current run.
        /// </summary>
        private const string SrcObjMappedThisRunDescription = "Objects mapped in source in this run";
        private const string TgtObjMappedThisRunDescription = "Objects mapped in target in this run";
        private const string SrcObjUnmappedThisRunDescription = "Objects unmapped in source in this run";
        private const string TgtObjUnmappedThisRunDescription = "Objects unmapped in target in this run";

        /// <summary>
        /// Text for completed provisioning, update and deprovisioning results and their errors.
        /// </summary>
        private const string ProvisionedObjDescription = "Provisioned objects";
        private const string ProvisionErrorsDescription = "Provisioning errors";
        private const string UpdatedObjDescription = "Updated objects";
        private const string UpdateErrorsDescription = "Updating errors";
        private const string DeprovisionedObjDescription = "Deprovisioned objects";
        private const string DeprovisionErrorsDescription = "Deprovisioning errors";

        /// <summary>
        /// Built once in the static constructor and only read afterwards. It is keyed by counter
        /// name using the default ordinal, case-sensitive string comparison, so a name that differs
        /// only in case is not found.
        /// </summary>
        private static readonly IDictionary<string, string> dictionary;

        /// <summary>
        /// Runs once, before the class is first accessed. Add throws on a duplicate or null key, so
        /// if two QCCounterNames values were equal or null, the type would fail to initialize and
        /// every later call would throw TypeInitializationException.
        /// </summary>
        static QCCounterDescriptions()
        {
            dictionary = new Dictionary<string, string>();
            dictionary.Add(QCCounterNames.ProcessedSrcObj, ProcessedSrcObjDescription);
            dictionary.Add(QCCounterNames.ProccessedTgtObj, ProccessedTgtObjDescription);
            dictionary.Add(QCCounterNames.SrcObjOutOfScope, SrcObjOutOfScopeDescription);
            dictionary.Add(QCCounterNames.TgtObjOutOfScope, TgtObjOutOfScopeDescription);
            dictionary.Add(QCCounterNames.MappedSrcObj, MappedSrcObjDescription);
            dictionary.Add(QCCounterNames.MappedTgtObj, MappedTgtObjDescription);
            dictionary.Add(QCCounterNames.NotMappedSrcObj, NotMappedSrcObjDescription);
            dictionary.Add(QCCounterNames.NotMappedTgtObj, NotMappedTgtObjDescription);
            dictionary.Add(QCCounterNames.SrcObjToMap, SrcObjToMapDescription);
            dictionary.Add(QCCounterNames.TgtObjToMap, TgtObjToMapDescription);
            dictionary.Add(QCCounterNames.SrcAmbiguities, SrcAmbiguitiesDescription);
            dictionary.Add(QCCounterNames.TgtAmbiguities, TgtAmbiguitiesDescription);
            dictionary.Add(QCCounterNames.SrcObjToUnmap, SrcObjToUnmapDescription);
            dictionary.Add(QCCounterNames.TgtObjToUnmap, TgtObjToUnmapDescription);
            dictionary.Add(QCCounterNames.ObjToProvision, ObjToProvisionDescription);
            dictionary.Add(QCCounterNames.ObjToUpdate, ObjToUpdateDescription);
            dictionary.Add(QCCounterNames.ObjToDeprovision, ObjToDeprovisionDescription);
            dictionary.Add(QCCounterNames.ProvisionRequestErrors, ProvisionRequestErrorsDescription);
            dictionary.Add(QCCounterNames.UpdateRequestErrors, UpdateRequestErrorsDescription);
            dictionary.Add(QCCounterNames.DeprovisionRequestErrors, DeprovisionRequestErrorsDescription);
            dictionary.Add(QCCounterNames.SrcObjMappedThisRun, SrcObjMappedThisRunDescription);
            dictionary.Add(QCCounterNames.TgtObjMappedThisRun, TgtObjMappedThisRunDescription);
            dictionary.Add(QCCounterNames.SrcObjUnmappedThisRun, SrcObjUnmappedThisRunDescription);
            dictionary.Add(QCCounterNames.TgtObjUnmappedThisRun, TgtObjUnmappedThisRunDescription);
            dictionary.Add(QCCounterNames.ProvisionedObj, ProvisionedObjDescription);
            dictionary.Add(QCCounterNames.ProvisionErrors, ProvisionErrorsDescription);
            dictionary.Add(QCCounterNames.UpdatedObj, UpdatedObjDescription);
            dictionary.Add(QCCounterNames.UpdateErrors, UpdateErrorsDescription);
            dictionary.Add(QCCounterNames.DeprovisionedObj, DeprovisionedObjDescription);
            dictionary.Add(QCCounterNames.DeprovisionErrors, DeprovisionErrorsDescription);
        }

        /// <summary>
        /// TryGetValue leaves counterDescription null when the name is absent. A name outside the
        /// thirty keys therefore returns null rather than throwing. A null counterName, however,
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public static string GetCounterDescription(string counterName)
        {
            string counterDescription;
            dictionary.TryGetValue(counterName, out counterDescription);

            return counterDescription;
        }

    }
}
