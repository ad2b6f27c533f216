/*
 * Declares no members; its behaviour comes from its Lib.Singleton base.
 */
using Code;

public class TransformGestureHost : Code.Lib.Singleton<TransformGestureHost>
{ }
