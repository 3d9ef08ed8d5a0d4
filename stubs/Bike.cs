// Stand-ins for the outside motorbike asset's classes that the scripts switch on and off: the bike
// controller and the bike's follow camera.
using UnityEngine;

public class BikeControl : MonoBehaviour {
}

public class BikeCamera : MonoBehaviour {
}
