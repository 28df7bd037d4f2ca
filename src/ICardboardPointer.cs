using UnityEngine;

/// <summary>
/// Interface for pointer callback. To receive these callbacks, create a 
/// class that implements this interface, and attach it to a GameObject in
/// the scene.
/// </summary>
public interface ICardboardPointer {
  void OnGazeEnabled();
  void OnGazeDisabled();
  void OnGazeStart(Camera camera, GameObject targetObject,
      Vector3 intersectionPosition);
  void OnGazeStay(Camera camera, GameObject targetObject,
      Vector3 intersectionPosition);
  void OnGazeExit(Camera camera, GameObject targetObject);
  void OnGazeTriggerStart(Camera camera);
  void OnGazeTriggerEnd(Camera camera);
}
