/*
 * Declares a single OnReceiveAttack notification for destructible audio handling.
 */
using SollaVik.Audio;
using Sakura;
using UnityEngine;

public interface IDestructibleAudios
{
    void OnReceiveAttack();
}
