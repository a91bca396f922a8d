/*
 * Describes a DataContract-serialized profile that tells UniversalDataImporter how to name the
 * columns of a CSV file and which extra names each target exporter receives. Fields is positional:
 * entry i supplies names for CSV column i. Each TargetInfo is matched by its Id against the
 * current exporter's Id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AccessDataConverter.DataImporters
{
    [DataContract]
    public class UniversalDataImportProfile
    {
        [DataContract]
        public class FieldInfo
        {
            [DataMember]
            public List<string> Names { get; private set; } = new List<string>();
        }

        [DataContract]
        public class TargetInfo
        {
            [DataMember]
            public string Id { get; private set; }

            [DataMember]
            public string Name { get; private set; }

            /// <summary>
            /// When both maps are set, the importer applies only FieldMapByName; otherwise
            /// FieldMapByIndex entry i adds names to column i.
            /// </summary>
            [DataMember]
            public List<FieldMapInfo> FieldMapByName { get; private set; }

            [DataMember]
            public List<List<string>> FieldMapByIndex { get; private set; }
        }

        [DataContract]
        public class FieldMapInfo
        {
            [DataMember]
            public string From { get; private set; }

            [DataMember]
            public List<string> MapTo { get; private set; }
        }

        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public bool HasHeader { get; private set; }

        [DataMember]
        public List<FieldInfo> Fields
        {
            // DataContractSerializer skips constructors and field initializers, so the getter
            // creates the list on demand and the setter turns a null into an empty list; callers
            // never see null here.
            get => _fields ?? (_fields = new List<FieldInfo>());
            private set => _fields = value ?? new List<FieldInfo>();
        }
        private List<FieldInfo> _fields = new List<FieldInfo>();

        [DataMember]
        public List<TargetInfo> Targets
        {
            get => _targets ?? (_targets = new List<TargetInfo>());
            private set => _targets = value ?? new List<TargetInfo>();
        }
        private List<TargetInfo> _targets = new List<TargetInfo>();
    }
}
