/*
 * Static player-death event: RaisePlayerDeath calls every subscribed handler and does nothing when
 * none are subscribed.
 */
using UnityEngine;

public class IPlayerState : MonoBehaviour
{
    public delegate void OnPlayerDeath();
    public static event OnPlayerDeath onPlayerDeath;

    public static void RaisePlayerDeath()
    {

        if (onPlayerDeath != null)
        {
            onPlayerDeath();
        }
    }

}
