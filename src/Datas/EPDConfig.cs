/*
 * Bundles a parameter count, a logic string and, when built locally, three prefilled EPDColumn
 * entries into the configuration that StartByConfig sends.
 */
using System.Runtime.Serialization;

namespace EPInterface.Datas
{
    [DataContract]
    public class EPDConfig
    {
        [DataMember]
        public int nParameterCount { get; set; }

        [DataMember]
        public string cLogic { get; set; }
        
        [DataMember]
        public EPDColumn[] Columns;

        public EPDConfig()
        {
            Columns = new EPDColumn[3];

            for (int i = 0; i < Columns.Length; i++)
                Columns[i] = new EPDColumn();
        }
    }
}
