using UnityEngine;

public class EditMain : SceneObject
{
}
