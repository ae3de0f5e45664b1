/*
 * Builds the list of unlocked stencils from the settings asset on Awake and tracks which one is
 * selected. The persisted selectedIndex refers to a position in the full settings list.
 * SetSelectedStencil(int) instead takes a position in the unlocked-only list and translates it
 * back to the full list.
 */
using System.Collections.Generic;
using UnityEngine;
using Sakura;

public class StencilsManager : Singleton<StencilsManager>, IStencilsManager
{
    #region Fields
    [Header("Pre-Defined Settings")]
    public StencilsManagerSettingsSO settings;

    public List<IStencilSettings> AvailableStencils { get; private set; }
    public IStencilSettings SelectedStencil { get; private set; }
    public SakuraInt selectedIndex;
    #endregion
    private void Awake()
    {
        InitializeStencils();
    }

    public void InitializeStencils()
    {
        AvailableStencils = new List<IStencilSettings>();
        for (int i = 0; i < settings.stencils.Count; i++)
        {
            StencilSettings checkStencil = settings.stencils[i];
            if (checkStencil.Unlocked.SimulatedLocalValue)
                AvailableStencils.Add(checkStencil);

            // Matched against the full-list position, so the selection is set even when that
            // stencil is locked; if no index matches, SelectedStencil keeps its previous value,
            // which is null on the first run.
            if (selectedIndex.LocalValue == i)
                SelectedStencil = checkStencil;
        }
    }

    public void SetSelectedStencil(IStencilSettings newSelectedStencil)
    {
        SelectedStencil = newSelectedStencil;
    }

    /// <summary>
    /// Sets the selected stencil given the provided <paramref name="availableIndex"/>.
    /// </summary>
    /// <param name="availableIndex">The index of the <see cref="StencilSettings"/> in the current <c>AvailableStencils</c> collection.</param>
    public void SetSelectedStencil(int availableIndex)
    {
        SelectedStencil = AvailableStencils[availableIndex];
        // Converts back to the full-list position: if unlocked stencils sit at full indices 0 and
        // 3, available index 1 stores 3.
        selectedIndex.LocalValue = settings.stencils.IndexOf(SelectedStencil as StencilSettings);
    }

    public void UnlockStencil(int stencilIndex)
    {
        settings.stencils[stencilIndex].Unlocked.SimulatedLocalValue = true;
        // Rebuilds AvailableStencils so the newly unlocked entry is included.
        InitializeStencils();
    }
}
