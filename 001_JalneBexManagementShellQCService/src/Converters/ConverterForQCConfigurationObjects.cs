/*
 * Wraps each service Workflow in a QCWorkflow. A null list gives null, and each null element
 * becomes a null entry at the same position, so count and order are kept.
 */
using System.Collections.Generic;
using System.Linq;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ManagementShell.QCServiceClient.Converters
{
    public class ConverterForQCConfigurationObjects : IConverterEx<QCWorkflow, JalneBex.ServiceModel.Internal.Workflow>
    {
        public IList<QCWorkflow> Convert(IList<Workflow> inputList)
        {
            if (inputList == null)
                return null;

            // Capacity is preset to the input count, since the output has exactly one entry per
            // input.
            var outputList = new List<QCWorkflow>(inputList.Count);
            outputList.AddRange(inputList.Select(inputCounter => Convert(inputCounter)));
            return outputList;
        }

        public QCWorkflow Convert(Workflow inputObject)
        {
            if (inputObject == null)
                return null;

            var qCObjectCategory = new QCWorkflow(inputObject);
            return qCObjectCategory;
        }
    }
}
