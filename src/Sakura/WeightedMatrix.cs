/*
 * Picks items from a 2D grid of weighted entries by roulette selection: a random value in [0,
 * total weight] is reduced by each entry's weight, in row-major order, until it reaches zero or
 * below. After a pick, the progression type adjusts weights. Heavier-on-select changes only the
 * picked entry; lighter-on-select raises every other entry that still has selections left. When a
 * progressive, resettable matrix's total falls under 0.1, weights and selection counts are
 * restored from each item's stored originals before rolling. Positions travel as IntVector2, with
 * x as the column and y as the row.
 */
using System;
using Sakura;
using UnityEngine;

namespace Sakura
{
    /// <summary>
    /// Matrix based selectable item collection.
    /// Each matrix item has a probability of being selected based on its weight.
    /// </summary>
    public class WeightedMatrix<TWeightedItem, TItem> : WeightedCollection<TWeightedItem, TItem>
        where TWeightedItem : WeightedItem<TItem>, new() 
    {
        #region Fields
        /// <summary>
        /// Indexed as [row, column], that is [y, x]; GetLength(0) is the row count.
        /// </summary>
        private TWeightedItem[,] _matrix; 
        #endregion
        public WeightedMatrix(IntVector2 matrixDimensions)
        {
            // Allocation happens inside the x loop, so a width of 0 leaves _matrix null;
            // dimensions (3, 2) give 2 rows of 3 cells, six new items of weight 1 each.
            for (int x = 0; x < matrixDimensions.x; x++)
            {
                if (_matrix == null)
                    _matrix = new TWeightedItem[matrixDimensions.y, matrixDimensions.x];
                for (int y = 0; y < matrixDimensions.y; y++)
                {
                    _matrix[y, x] = new TWeightedItem();
                }
            }
        }
        public WeightedMatrix(TWeightedItem[,] matrix)
        {
            // Keeps a reference to the caller's array, so later changes to its cells affect picks
            // here.
            _matrix = matrix;
        }

        public override TItem RandomItem
        {
            get
            {
                float totalWeight = TotalWeight;
                // Progressive weights that have decayed to near zero are restored, but only for
                // resettable collections and not for fixed or unspecified types; the roll then
                // spans the restored total.
                if (progressionType != EWeightProgressionType.Fixed && progressionType != EWeightProgressionType.Unspecified && Math.Abs(totalWeight) < 0.1f && isResettable)
                {
                    ResetWeights();
                    totalWeight = TotalWeight;
                }

                // pick a random percentage of the total weight.
                // subtract the percentage of each item from that total.
                // when the random percentage is less than or equal to zero,
                // that is the selected item.
                float percentage = UnityEngine.Random.Range(0, totalWeight);

                IntVector2 indexer = IntVector2.Zero;
                TWeightedItem weightedItem;
                // Row-major walk: with weights [[1,2],[3,4]] and a roll of 2.5, subtracting 1
                // leaves 1.5, then subtracting 2 leaves -0.5, which selects row 0, column 1.
                for (int i = 0; i < _matrix.GetLength(0); i++)
                {
                    for (int j = 0; j < _matrix.GetLength(1); j++)
                    {
                        weightedItem = _matrix[i, j];
                        percentage -= weightedItem.Weight;
                        if (percentage <= 0)
                        {
                            indexer.x = j;
                            indexer.y = i;
                            // Weights are updated before the item is returned, so the next roll
                            // already sees the progression.
                            UpdateWeights(indexer);
                            return weightedItem.item;
                        }
                    }
                }
                // Reached only if the walk never brings the roll to zero or below; returns the
                // top-left item without updating any weights.
                return _matrix[0, 0].item;
            }

        }
        public override float TotalWeight
        {
            get
            {
                float weight = 0;
                // foreach over a 2D array visits every cell, in row-major order.
                foreach (var item in _matrix)
                {
                    weight += item.Weight;
                }
                return weight;
            }
        }

        /// <summary>
        /// Restores selection counts and weights.
        /// </summary>
        protected override void ResetWeights()
        {
            foreach (var item in _matrix)
            {
                // Restores the values captured by each item's PrepareToUse, or a weight later
                // assigned through OriginalWeight.
                item.AmountOfSelections = item.OriginalAmountOfSelections;
                item.Weight = item.OriginalWeight;
            }
        }

        /// <summary>
        /// Unspecified falls to the default branch and, like Fixed, leaves every weight as it is.
        /// </summary>
        public void UpdateWeights(IntVector2 selectedItem)
        {
            switch (ProgressionType)
            {
                case EWeightProgressionType.Fixed:
                    break;
                case EWeightProgressionType.HeavierOnSelect:
                    HeavierOnSelectUpdate(selectedItem);
                    break;
                case EWeightProgressionType.LighterOnSelect:
                    LighterOnSelectUpdate(selectedItem);
                    break;
                case EWeightProgressionType.SelectableOnlyOnce:
                    SelectableOnlyOnce(selectedItem);
                    break;
                default:
                    break;
            }
        }

        private void SelectableOnlyOnce(IntVector2 selectedItemIndex)
        {
            throw new System.NotImplementedException();
        }

        private void HeavierOnSelectUpdate(IntVector2 selectedItemIndex)
        {
            WeightedItem<TItem> selectedItem = GetItemAtPosition(selectedItemIndex);
            // A limited item spends one selection per pick and drops to weight 0 on its last one:
            // with 2 selections, the first pick leaves 1 and the second leaves 0 and zeroes the
            // weight. Unlimited items instead gain weightChange on each pick.
            if (selectedItem.AllowedSelections == WeightedItem<TItem>.EAmountOfSelections.HasLimit)
            {
                if (selectedItem.AmountOfSelections > 0)
                {
                    selectedItem.AmountOfSelections -= 1;
                    if(selectedItem.AmountOfSelections <= 0)
                    {
                        selectedItem.Weight = 0;
                    }
                }
            }
            else
            {
                selectedItem.Weight += weightChange;
            }
        }

        private void LighterOnSelectUpdate(IntVector2 selectedItem)
        {
            IntVector2 indexer = IntVector2.Zero;
            WeightedItem<TItem> tempItem = null;
            for (int i = 0; i < _matrix.GetLength(0); i++)
            {
                for (int j = 0; j < _matrix.GetLength(1); j++)
                {
                    indexer.x = j;
                    indexer.y = i;
                    tempItem = GetItemAtPosition(indexer);
                    // The picked cell is skipped, so only the others grow: with weightChange 0.5
                    // and three items of weight 1, picking one leaves it at 1 and the others at
                    // 1.5, dropping its odds from 1/3 to 1/4.
                    if (i == selectedItem.y && j == selectedItem.x)
                        continue;

                    // Items whose selection count is 0 or less keep their weight; this path never
                    // changes any count.
                    if (tempItem.AmountOfSelections > 0)
                        tempItem.Weight += weightChange;
                }
            }
        }

        private WeightedItem<TItem> GetItemAtPosition(IntVector2 itemToGetIndex)
        {
            // Reads as [y, x] to match the row-major layout.
            return _matrix[itemToGetIndex.y, itemToGetIndex.x];
        }
    }
}
