using System.Text;
using UnityEngine;

public static partial class Scenes
{
    static void Battle() { Obj("UI Root"); }
    public static void Targets(StringBuilder s) { }
}
