/*
 * Shared yield instructions that coroutines can reuse instead of allocating new ones each time.
 */
using UnityEngine;

public static class Wait
{
    public static WaitForEndOfFrame EndOfFrame = new WaitForEndOfFrame();
    public static WaitForFixedUpdate FixedUpdate = new WaitForFixedUpdate();
}
