// Stand-in for the host's project loader data (LANNOLOR.Welrilio.ProjectLoaderPFS.Interface
// .SymbologyCommon): the custom labels and legend collections the module keeps and saves.
using System;
using System.Collections.Generic;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon
{
    /// <summary>The custom labels drawn on the map.</summary>
    [Serializable]
    public class ProjectCustomLabelCollection : ProjectSymbologyDataBase, ICustomLabelCollection
    {
        private readonly List<CustomLabel> _labels = new List<CustomLabel>();

        public int Count
        {
            get { return _labels.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(CustomLabel item)
        {
            _labels.Add(item);
        }

        public void Clear()
        {
            _labels.Clear();
        }

        public bool Contains(CustomLabel item)
        {
            return _labels.Contains(item);
        }

        public void CopyTo(CustomLabel[] array, int arrayIndex)
        {
            _labels.CopyTo(array, arrayIndex);
        }

        public bool Remove(CustomLabel item)
        {
            return _labels.Remove(item);
        }

        public IEnumerator<CustomLabel> GetEnumerator()
        {
            return _labels.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _labels.GetEnumerator();
        }
    }

    /// <summary>The map legend's entries.</summary>
    [Serializable]
    public class ProjectLegendCollection : ProjectSymbologyDataBase, ILegendCollection
    {
        public List<Legend> Legends { get; } = new List<Legend>();

        System.Collections.IList ILegendCollection.Legends
        {
            get { return Legends; }
        }
    }

    /// <summary>One legend entry.</summary>
    [Serializable]
    public class Legend
    {
        public Legend(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
