// Stand-in for PathFinding, the outside package that walks the passengers: the scripts only switch
// it on and off.
using UnityEngine;

public class PathFinding : MonoBehaviour {
}
