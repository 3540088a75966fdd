// Stand-in for Magica Cloth (MagicaCloth.MagicaBoneCloth): no cloth simulation.
using UnityEngine;

namespace MagicaCloth
{
    public class MagicaBoneCloth : MonoBehaviour
    {
    }
}
