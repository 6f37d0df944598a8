// Stand-in for the FingerGestures plugin types that MoveR names as parameter types.
public class DragGesture { }

public class FingerDownEvent { }
