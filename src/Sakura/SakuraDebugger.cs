/*
 * Wraps Unity's Debug and Gizmos calls in static methods marked Conditional, so the compiler
 * removes each call site unless the calling code defines DEBUG_MASTER, or DEBUG_EDITOR for Break
 * and ClearDeveloperConsole. Logging overloads forward their arguments unchanged to the matching
 * Debug method. The Cat variants first join their arguments into one string. The Draw methods
 * forward to Debug's line and ray drawing or to Gizmos. ParameterCheck tests a value, builds an
 * InvalidParameterValueException<T> describing it, and then either throws it or runs a fallback
 * action.
 */
using System;
using UnityEngine;

namespace Sakura {

	/// <summary>
	/// Non-generic base type; a catch clause on it matches every
	/// InvalidParameterValueException&lt;T&gt;, whatever T is.
	/// </summary>
	public class InvalidParameterValueException : Exception { }

	/// <summary>
	/// No message is passed to the base constructor, so Message stays the default Exception text
	/// and the descriptive text appears only through ToString.
	/// </summary>
	public class InvalidParameterValueException<T> : InvalidParameterValueException {

		#region Variables
		/// <summary>
		/// Joined into the text with string concatenation, so the value's own ToString output
		/// appears, and a null value shows as empty quotes.
		/// </summary>
		private readonly T _currentValue;
    private readonly string _methodCallerName;
    private readonly string _classCallerName;
    private readonly string _whyWasValueInvalid;
    #endregion

    #region Constructor
    /// <summary>
    /// Only stores the four values; the assignment order differs from the parameter order, but each
    /// one lands in its matching field.
    /// </summary>
    public InvalidParameterValueException(T currentValue, string methodCallerName, string classCallerName, string whyWasValueInvalid) {
      _currentValue = currentValue;
      _classCallerName = classCallerName;
      _methodCallerName = methodCallerName;
      _whyWasValueInvalid = whyWasValueInvalid;
    }
    #endregion

    /// <summary>
    /// Example: value 5, method "Foo", class "Bar" and reason "Must be positive." give "5" is
    /// invalid for the method "Foo" in class "Bar". Must be positive. That line is followed by a
    /// blank line, then the base exception text with type, message and stack trace.
    /// </summary>
    public override string ToString() { return "\"" + _currentValue + "\" is invalid for the method \"" + _methodCallerName + "\" in class \"" + _classCallerName + "\". " + _whyWasValueInvalid + "\n\n" + base.ToString() + "\n\n"; }
	}

	/// <summary>
	/// All members are static. The Cat variants join args with string.Concat, where null entries
	/// become empty text, and pass no context object.
	/// </summary>
	public static class SakuraDebug {

    #region Variables

    #region Logger UnscopedWrappers
    /// <summary>
    /// Properties cannot carry Conditional, so these two stay available in every build and read or
    /// write Unity's Debug state directly.
    /// </summary>
    static public bool developerConsoleVisible {
			get { return Debug.developerConsoleVisible; }
			set { Debug.developerConsoleVisible = value; }
		}

		#endregion

		static public bool isDebugBuild { get { return Debug.isDebugBuild; } }
		#endregion

		#region Logger UnscopedWrappers
		/// <summary>
		/// Break and ClearDeveloperConsole use the separate DEBUG_EDITOR symbol, so they can be
		/// turned on or stripped apart from the logging calls.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_EDITOR")]
		static public void Break() { Debug.Break(); }
		[System.Diagnostics.Conditional("DEBUG_EDITOR")]
		static public void ClearDeveloperConsole() { Debug.ClearDeveloperConsole(); }

		/// <summary>
		/// When DEBUG_MASTER is not defined where the call is compiled, the call and the evaluation
		/// of its arguments are both removed, so side effects inside arguments never happen in such
		/// builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void Log(object message, UnityEngine.Object context = null) { Debug.Log(message, context); }
		/// <summary>
		/// Example: LogCat("hp=", 10, "/", 20) logs the single message hp=10/20.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogCat(params object[] args) { Debug.Log(string.Concat(args)); }
		/// <summary>
		/// Forwards exactly as Log does, including the optional context.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogContext(object message, UnityEngine.Object context = null) { Debug.Log(message, context); }
		/// <summary>
		/// Takes no context parameter and behaves the same as LogCat.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogContextCat(params object[] args) { Debug.Log(string.Concat(args)); }
		/// <summary>
		/// Placeholders follow string.Format rules; for example, LogFormat("{0} of {1}", 3, 5) logs
		/// 3 of 5.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogFormat(string format, params object[] args) { Debug.LogFormat(format, args); }
		/// <summary>
		/// The context object is handed to Unity so the console entry can be linked to that object.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogFormat(UnityEngine.Object context, string format, params object[] args) { Debug.LogFormat(context, format, args); }

		/// <summary>
		/// The warning, error and exception wrappers mirror the Log set: plain, Cat and Format
		/// forms plus context-taking overloads, each under DEBUG_MASTER.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogWarning(object message, UnityEngine.Object context = null) { Debug.LogWarning(message, context); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogWarningCat(params object[] args) { Debug.LogWarning(string.Concat(args)); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogWarningFormat(string format, params object[] args) { Debug.LogWarningFormat(format, args); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogWarningFormat(UnityEngine.Object context, string format, params object[] args) { Debug.LogWarningFormat(context, format, args); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogError(object message, UnityEngine.Object context = null) { Debug.LogError(message, context); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogErrorCat(params object[] args) { Debug.LogError(string.Concat(args)); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogErrorFormat(string format, params object[] args) { Debug.LogErrorFormat(format, args); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogErrorFormat(UnityEngine.Object context, string format, params object[] args) { Debug.LogErrorFormat(context, format, args); }

		/// <summary>
		/// Passes the exception object itself, not its text, to Unity's exception logging.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogException(Exception exception) { Debug.LogException(exception); }
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogException(Exception exception, UnityEngine.Object context) { Debug.LogException(exception, context); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogAssertion(object message) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogAssertion(object message, UnityEngine.Object context) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogAssertionFormat(string format, params object[] args) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void LogAssertionFormat(UnityEngine.Object context, string format, params object[] args) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void Assert(bool condition) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void Assert(bool condition, object context) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void Assert(bool condition, string message) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		static public void AssertFormat(bool condition, string format, params object[] args) {
		}
		#endregion

		#region GUI Drawing Wrappers
		/// <summary>
		/// The line and ray overloads map one to one onto Debug.DrawLine and Debug.DrawRay; Unity's
		/// own defaults apply to any color, duration or depthTest left out.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawLine(Vector3 start, Vector3 end) { Debug.DrawLine(start, end); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { Debug.DrawLine(start, end, color); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { Debug.DrawLine(start, end, color, duration); }

		/// <summary>
		/// The DefaultValue attributes only carry metadata; C# callers must still pass every
		/// argument to this overload.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawLine(Vector3 start, Vector3 end, [UnityEngine.Internal.DefaultValue("Color.white")]  Color color, [UnityEngine.Internal.DefaultValue("0.0f")]  float duration, [UnityEngine.Internal.DefaultValue("true")]  bool depthTest) { Debug.DrawLine(start, end, color, duration, depthTest); }

		/// <summary>
		/// dir is an offset from start, not an end point, so the ray ends at start + dir.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawRay(Vector3 start, Vector3 dir) { Debug.DrawRay(start, dir); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Debug.DrawRay(start, dir, color); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { Debug.DrawRay(start, dir, color, duration); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawRay(Vector3 start, Vector3 dir, [UnityEngine.Internal.DefaultValue("Color.white")]  Color color, [UnityEngine.Internal.DefaultValue("0.0f")]  float duration, [UnityEngine.Internal.DefaultValue("true")]  bool depthTest) { Debug.DrawRay(start, dir, color, duration, depthTest); }

		/// <summary>
		/// From here the wrappers call Gizmos, which draws only when called from OnDrawGizmos or
		/// OnDrawGizmosSelected. These calls use the current Gizmos.color and Gizmos.matrix.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawCube(Vector3 center, Vector3 size) { Gizmos.DrawCube(center, size); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
    public static void DrawWireCube(Vector3 center, Vector3 size) { Gizmos.DrawWireCube(center, size); }

		/// <summary>
		/// center is the apex of the frustum, and fov is the vertical field of view in degrees.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { Gizmos.DrawFrustum(center, fov, maxRange, minRange, aspect); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawGUITexture(Rect screenRect, Texture texture) { Gizmos.DrawGUITexture(screenRect, texture); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawGUITexture(Rect screenRect, Texture texture, Material mat) { Gizmos.DrawGUITexture(screenRect, texture, mat); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawGUITexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { Gizmos.DrawGUITexture(screenRect, texture, leftBorder, rightBorder, topBorder, bottomBorder); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawGUITexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { Gizmos.DrawGUITexture(screenRect, texture, leftBorder, rightBorder, topBorder, bottomBorder, mat); }

		/// <summary>
		/// allowScaling defaults to true here, so leaving it out gives the same result as Unity's
		/// own overload.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
    public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { Gizmos.DrawIcon(center, name, allowScaling); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawMesh(Mesh mesh) { Gizmos.DrawMesh(mesh); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawMesh(Mesh mesh, Vector3 position) { Gizmos.DrawMesh(mesh, position); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { Gizmos.DrawMesh(mesh, position, rotation); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { Gizmos.DrawMesh(mesh, position, rotation, scale); }

		/// <summary>
		/// The submeshIndex overloads draw only that submesh of the mesh.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawMesh(Mesh mesh, int submeshIndex) { Gizmos.DrawMesh(mesh, submeshIndex); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireMesh(Mesh mesh) { Gizmos.DrawWireMesh(mesh); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireMesh(Mesh mesh, Vector3 position) { Gizmos.DrawWireMesh(mesh, position); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation) { Gizmos.DrawWireMesh(mesh, position, rotation); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { Gizmos.DrawWireMesh(mesh, position, rotation, scale); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireMesh(Mesh mesh, int submeshIndex) { Gizmos.DrawWireMesh(mesh, submeshIndex); }

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWirePrism(Vector3 sidesSizes) {
		}
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWirePrism(Vector3 sidesSizes, Vector3 center) {
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWirePrism(Color designatedColor, Vector3 sidesSizes) {
		}
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWirePrism(Color designatedColor, Vector3 sidesSizes, Vector3 center) {
			Gizmos.color = designatedColor;
		}

		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawSphere(Vector3 center, float radius) { Gizmos.DrawSphere(center, radius); }

		/// <summary>
		/// Draws only the outline of the sphere, while DrawSphere above draws it solid; radius is
		/// in world units.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void DrawWireSphere(Vector3 center, float radius) { Gizmos.DrawWireSphere(center, radius); }
		#endregion

		#region Debug & Parameter Checking Utilities
		#region Parameter Check Limitless
		/// <summary>
		/// Runs the predicate on the value; on failure it builds the exception, then throws it when
		/// throwException is true, or otherwise runs actionToTakeIfInvalid if it is non-null.
		/// Example: ParameterCheck(-1, v =&gt; v &gt;= 0, ...) with the defaults throws, while
		/// throwException false plus an action runs the action and returns normally. Because of
		/// Conditional, the whole check disappears where DEBUG_MASTER is undefined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void ParameterCheck<T>(T valueToCheck, Func<T, bool> howIsValueValid, string methodCallerName, string classCallerName, string whyWasValueInvalid, UnityEngine.Object caller, bool throwException = true, Action actionToTakeIfInvalid = null) {
			if (!howIsValueValid(valueToCheck)) {
				InvalidParameterValueException<T> invalidParameter = new InvalidParameterValueException<T>(valueToCheck, methodCallerName, classCallerName, whyWasValueInvalid);

				if (throwException) {
					throw invalidParameter;
				} else if (actionToTakeIfInvalid!= null) {
					actionToTakeIfInvalid();
				}
			}
		}

		/// <summary>
		/// Same flow as the predicate overload, but validity comes as a bool computed by the
		/// caller; that expression, like every argument, is not evaluated where DEBUG_MASTER is
		/// undefined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_MASTER")]
		public static void ParameterCheck<T>(T valueToCheck, bool isItValid, string methodCallerName, string classCallerName, string whyWasValueInvalid, UnityEngine.Object caller, bool throwException = true, Action actionToTakeIfInvalid = null) {
			if (!isItValid) {
				InvalidParameterValueException<T> invalidParameter = new InvalidParameterValueException<T>(valueToCheck, methodCallerName, classCallerName, whyWasValueInvalid);

				if (throwException) {
					throw invalidParameter;
				}
				else if (actionToTakeIfInvalid != null) {
					actionToTakeIfInvalid();
				}
			}
		}
    #endregion
    #region Debug Utilities
    /// <summary>
    /// Exactly one of the two actions runs; neither is null-checked, so a null action on the branch
    /// taken throws NullReferenceException.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_MASTER")]
    public static void DebugIf(bool ifCondition, Action ifTrueAction, Action ifFalseAction) {
      if (ifCondition) { ifTrueAction(); }
      else { ifFalseAction(); }
    }
    #endregion
		#endregion
	}

}
