/*
 * Message type published through MessageBroker when the boss battle starts.
 */
using UnityEngine;

public class MakinaBossEventData
{
    public bool lastBattleStart = true;
}
