/*
 * Abstract base for weighted random pickers. It stores how weights change after each pick, the
 * step size of that change, and whether exhausted weights may be restored. Computing totals,
 * picking and resetting are left to subclasses; WeightedMatrix reads these fields in its picking
 * logic.
 */
using UnityEngine;

namespace Sakura
{
    [System.Serializable]
    public abstract class WeightedCollection<TWeightedItem, TItem> : CustomBaseClass where TWeightedItem : WeightedItem<TItem>
    {

        #region Privates

        #region SerializeField
        [SerializeField]
        public EWeightProgressionType progressionType = EWeightProgressionType.Fixed;
        [SerializeField]
        public float weightChange = 0;
        /// <summary>
        /// WeightedMatrix checks this before restoring weights once a progressive collection's
        /// total falls below 0.1.
        /// </summary>
        [SerializeField]
        public bool isResettable = true;
        #endregion
        #endregion
        #region Getters (and Setters)
        public EWeightProgressionType ProgressionType
        {
            get
            {
                return progressionType;
            }
        }
        public float WeightChange
        {
            get
            {
                return weightChange;
            }
        }
        #endregion

        #region Abstracts
        public abstract float TotalWeight { get; }

        public abstract TItem RandomItem { get; }

        protected abstract void ResetWeights();
        #endregion

        [System.Serializable]
        public enum EWeightProgressionType
        {
            Unspecified,
            Fixed,
            HeavierOnSelect,
            LighterOnSelect,
            SelectableOnlyOnce
        }
    }
}
