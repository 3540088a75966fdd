// Stand-in for the ghost (afterimage) effect asset's GhostEffect (global namespace): draws nothing;
// counts the ghosts requested.
using UnityEngine;

public class GhostEffect : MonoBehaviour
{
    public int ghostCount;

    public void CreateGhostEffectObject(Color color, float fresnelStrength, float fresnelColorStrength, float alpha, float fadeoutTime, float mainTexStrength)
    {
        ghostCount++;
    }
}
