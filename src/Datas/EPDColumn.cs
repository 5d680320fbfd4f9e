/*
 * Carries one column of detection settings as a WCF data contract. EPDConfig holds these columns
 * and sends them to the service through StartByConfig. Every public property is a data member and
 * is matched on the wire by its name, so renaming one breaks matching with the service side.
 */
using System.Runtime.Serialization;

namespace EPInterface.Datas
{
    [DataContract]
    public class EPDColumn
    {
        [DataMember]
        public bool bNormalization { get; set; }

        [DataMember]
        public bool bControl { get; set; }

        [DataMember]
        public bool bPostponePercent { get; set; }

        [DataMember]
        public bool bEvtTrigger { get; set; }

        [DataMember]
        public bool bCriteriaPercent { get; set; }

        [DataMember]
        public int nCCDExposureTime { get; set; }

        [DataMember]
        public int nPreFilterTime { get; set; }

        [DataMember]
        public int nPostFilterTime { get; set; }

        [DataMember]
        public AlgorithmType algorithmType { get; set; }

        [DataMember]
        public double nCriteria { get; set; }

        [DataMember]
        public int nDelayTime { get; set; }
        
        [DataMember]
        public int nValidationTime { get; set; }

        [DataMember]
        public int nTimeWindow { get; set; }

        [DataMember]
        public int nMinimalTime { get; set; }

        [DataMember]
        public int nPostponeTime { get; set; }

        [DataMember]
        public int nValidationValue { get; set; }

        [DataMember]
        public int nRefractionIndex { get; set; }

        [DataMember]
        public float fEtchAmount { get; set; }

        [DataMember]
        public ushort[] nWaveLength { get; set; }

        [DataMember]
        public ushort[] nBinning { get; set; }

        [DataMember]
        public string cPSMode { get; set; }

        [DataMember]
        public string cFunc { get; set; }

        /// <summary>
        /// A locally built column starts with eight zeros in each array and algorithmType at
        /// ALG_NONE. DataContractSerializer does not call this constructor, so deserialized arrays
        /// have whatever length was sent.
        /// </summary>
        public EPDColumn()
        {
            this.nWaveLength = new ushort[8];
            this.nBinning = new ushort[8];
        }
    }
}
