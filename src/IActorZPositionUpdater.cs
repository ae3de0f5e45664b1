/*
 * Declares one parameterless UpdateZPosition method that returns nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IActorZPositionUpdater
{
    void UpdateZPosition();
}
