/// Implement this interface to handle gaze events.
public interface IGvrGazeResponder {
  /// This function is called when the gaze starts evaluating the object,
  /// that is, when the user starts looking at the object.
  void OnGazeEnter();

  /// This function is called when the gaze stops evaluating the object,
  /// that is, when the user looks away from the object.
  void OnGazeExit();

  /// This function is called when the user, gazing at the object,
  /// triggers.
  void OnGazeTrigger();
}
