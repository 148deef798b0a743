using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// クエストのフェーズ (GameData.phase)
    /// </summary>
    [DataContract]
    public class PhaseData : DataSetBase
    {
        /// <summary>
        /// Carries no fields, so the copy constructor has nothing to copy.
        /// </summary>
        public PhaseData()
        {
        }

        public PhaseData(PhaseData dat)
        {
        }
    }
}
