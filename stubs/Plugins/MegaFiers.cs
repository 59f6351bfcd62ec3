// Stand-in for the two MegaFiers types that MegaModContext holds; nothing here uses them.
using UnityEngine;

public class MegaBox3 { }

public class MegaModifiers : MonoBehaviour { }
