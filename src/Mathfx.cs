using UnityEngine;

public class Mathfx{
	public Mathfx(){}
	
	/// <summary>
	/// </summary> get Nearest point from point to line   [3d]
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='point'>
	/// Point.
	/// </param>
	public static  Vector3 NearestPoint(Vector3 lineStart, Vector3 lineEnd, Vector3 point) {
		// The projection is onto the infinite line, not clamped to the segment. Identical
		// endpoints give a zero direction.
		var lineDirection = Vector3.Normalize(lineEnd - lineStart);
		// The divisor is 1 for a unit direction. For example, start (0,0,0), end (2,0,0), point
		// (1,1,0) gives 1, and the result is (1,0,0).
		var closestPoint = Vector3.Dot((point - lineStart), lineDirection) / Vector3.Dot(lineDirection, lineDirection);
		return lineStart + (closestPoint * lineDirection);
	}
	
	/// <summary>
	/// </summary>  get Nearest point from point to line   [2d]
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='point'>
	/// Point.
	/// </param>
    public static  Vector2 NearestPoint( Vector2 lineStart,  Vector2 lineEnd,  Vector2 point )
    {
        var lineDirection = Normalize( lineEnd - lineStart );
        var closestPoint = Vector2.Dot( ( point - lineStart ), lineDirection ) / Vector2.Dot( lineDirection, lineDirection );
        return lineStart + ( closestPoint * lineDirection );
    }
	
	/// <summary>
	/// three-dimensional 
	/// </summary> get Nearest point from point to line   [3d]
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='point'>
	/// Point.
	/// </param>
	public static Vector3 NearestPointStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point)	{
		var fullDirection = lineEnd - lineStart;
		var lineDirection = Vector3.Normalize(fullDirection);
		var closestPoint = Vector3.Dot((point - lineStart), lineDirection) / Vector3.Dot(lineDirection, lineDirection);
		// Clamping to 0..length keeps the result on the segment. For point (5,1,0) on the segment
		// above, 5 becomes 2, giving (2,0,0).
		return lineStart + Mathf.Clamp(closestPoint, 0.0f, Vector3.Magnitude(fullDirection)) * lineDirection;
	}
	
	/// <summary>
	/// two-dimensional 
	/// </summary> get Nearest point from point to line   [2d]
	/// <param name='lineStart'>
	/// Line start.
	/// </param>
	/// <param name='lineEnd'>
	/// Line end.
	/// </param>
	/// <param name='point'>
	/// Point.
	/// </param>
    public static  Vector2 NearestPointStrict( Vector2 lineStart,  Vector2 lineEnd,  Vector2 point )
    {
        var fullDirection = lineEnd - lineStart;
        var lineDirection = Normalize( fullDirection );
        var closestPoint = Vector2.Dot( ( point - lineStart ), lineDirection ) / Vector2.Dot( lineDirection, lineDirection );
        // The clamp uses the segment length, so points beyond either end snap to that endpoint.
        return lineStart + Mathf.Clamp( closestPoint, 0.0f, fullDirection.magnitude ) * lineDirection;
    }
	
	/// <summary>
	/// </summary>get the normalize value of point2d
	/// <param name='p'>
	/// P.
	/// </param>
	public static  Vector2 Normalize(Vector2 p){
		// A zero vector has magnitude 0, and this divides by it.
		float  m=p.magnitude;
		return p/m;
		
	}
	/// <summary>
	/// Gausses the falloff.
	/// </summary>
	/// <returns>
	/// The falloff.
	/// </returns>
	/// <param name='distance'>
	/// Distance.
	/// </param>
	/// <param name='inRadius'>
	/// In radius.
	/// </param>
    public static float GaussFalloff( float distance,  float inRadius )
    {
        // At distance 0 the result is 360^-0.01, about 0.943. At distance equal to inRadius it is
        // 360^-1.01, about 0.0026. Clamp01 keeps the result within 0..1.
        return Mathf.Clamp01(  Mathf.Pow( 360, -Mathf.Pow( distance / inRadius, 2.5f ) - 0.01f ) );
    }
	
}
