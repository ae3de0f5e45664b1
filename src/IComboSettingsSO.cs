/*
 * Exposes the list of concrete ComboChainElement values that make up one combo.
 */
using System.Collections.Generic;

public interface IComboSettingsSO
{
    List<ComboChainElement> ComboChainValues { get; }
}
