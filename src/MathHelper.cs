using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A static script holding various helper functions
/// </summary>
public static class MathHelper
{
    private static readonly System.Random randomNumberGenerator = new System.Random();

    //Used to change the range of a value
    public static float Map(this float value, float from_min, float from_max, float to_min, float to_max)
    {
        // Linear remap without clamping, e.g. 5 from 0..10 to 0..100 gives 50; from_min equal to
        // from_max divides by zero.
        return to_min + (value - from_min) * (to_max - to_min) / (from_max - from_min);
    }

    /// <summary>
    /// Makes the value loop like modulo but correctly handling negative values
    /// </summary>
    /// <param name="value">The value to make loop</param>
    /// <param name="min">Minimum of the loop</param>
    /// <param name="max">Maximum of the loop</param>
    /// <returns></returns>
    public static int Loop(this int value, int min, int max)
    {
        if (value < min)
        {
            return max - (min - value - 1);
        }

        if (value > max)
        {
            return min + (value - max - 1);
        }

        return value;
    }

    public static float Distance(Component first_object, Component second_object)
    {
        return Vector3.Distance(first_object.transform.position, second_object.transform.position);
    }

    //Is faster Vector3.Distance which uses squareroot
    public static float SquaredDistance(Component first_object, Component second_object)
    {
        return Vector3.SqrMagnitude(second_object.transform.position - first_object.transform.position);
    }
    
    //Is faster Vector3.Distance which uses squareroot
    public static float SquaredDistance(Vector3 first_position, Vector3 second_position)
    {
        return Vector3.SqrMagnitude(second_position - first_position);
    }

    //Useful when detecting a surface. Let's say you have a slope. This method let you input the ground normal (slope) and 
    //a direction you want to go to. Let's say forward or right. This function will determine if the angle between the 
    //forward and the slope is positive or negative. (-90 is completely up)
    public static float GetGroundAngle(Vector3 normal, Vector3 direction)
    {
        // Subtracting 90 makes a direction along the surface give 0.
        return Vector3.SignedAngle(normal, direction, Vector3.Cross(normal, direction)) - 90;
    }

    //Used to smoothen
    public static float Smooth(float current_value, float target_value, float sharpness)
    {
        //we clamp to 1 as the assume that the stepping function Exp is the upper part of the exp function
        return Mathf.Lerp(current_value, target_value, 1f - Mathf.Exp(-sharpness * Time.deltaTime));
    }

    //Same as previous but with vector
    public static Vector3 Smooth(Vector3 current_value, Vector3 target_value, float sharpness)
    {
        //we clamp to 1 as the assume that the stepping function Exp is the upper part of the exp function
        return Vector3.Lerp(current_value, target_value, 1f - Mathf.Exp(-sharpness * Time.deltaTime));
    }

    //Same as previous but with rotations
    public static Quaternion Smooth(Quaternion current_value, Quaternion target_value, float sharpness,
        bool use_unscaled_time = false)
    {
        //we clamp to 1 as the assume that the stepping function Exp is the upper part of the exp function
        return use_unscaled_time
            ? Quaternion.Slerp(current_value, target_value, 1f - Mathf.Exp(-sharpness * Time.unscaledDeltaTime))
            : Quaternion.Slerp(current_value, target_value, 1f - Mathf.Exp(-sharpness * Time.deltaTime));
    }

    //Returns the position on a parabola
    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
    {
        // Arc that is 0 at t=0 and t=1 and reaches height at t=0.5, added on top of the
        // straight-line y.
        float Func(float x) => -4 * height * x * x + 4 * height * x;

        var mid = Vector3.Lerp(start, end, t);

        return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    public static Vector3 ClosestPointOnSegment(Vector3 point, Vector3 line_start, Vector3 line_end)
    {
        var segment = line_end - line_start;
        float squared_length = segment.sqrMagnitude;

        // line_start and line_end are basically the same point
        if (squared_length == 0f)
        {
            return line_start;
        }

        // Projection parameter of the point onto the segment, clamped to 0..1 so the result stays
        // between the endpoints.
        float t = ((point.x - line_start.x) * (line_end.x - line_start.x) +
                   (point.y - line_start.y) * (line_end.y - line_start.y) +
                   (point.z - line_start.z) * (line_end.z - line_start.z)) / squared_length;
        t = Mathf.Clamp(t, 0f, 1f);

        return new Vector3(line_start.x + t * (line_end.x - line_start.x),
            line_start.y + t * (line_end.y - line_start.y),
            line_start.z + t * (line_end.z - line_start.z));
    }

    public static float DistanceToSegmentSquared(Vector3 point, Vector3 line_start, Vector3 line_end)
    {
        return (point - ClosestPointOnSegment(point, line_start, line_end)).sqrMagnitude;
    }

    //Gives a list of all the bit flag indices in an integer
    public static List<int> GetFlagIndices(int flags)
    {
        var flag_indices = new List<int>();
        // Loop stops at zero; negative flags return empty because of the > 0 condition.
        for (var i = 0; flags > 0; flags >>= 1, i++)
        {
            if ((flags & 0x01) > 0)
            {
                flag_indices.Add(i);
            }
        }

        return flag_indices;
    }

    //Gives the total number of flags in an integer; useful for performance instead of allocating a list
    public static int GetFlagIndicesCount(int flags)
    {
        var flags_count = 0;
        for (; flags > 0; flags >>= 1)
        {
            if ((flags & 0x01) > 0)
            {
                flags_count++;
            }
        }
        
        return flags_count;
    }

    //Are a and b close with the tolerance
    public static bool Approximately(int a, int b, float tolerance = 0f)
    {
        return Mathf.Abs(b - a) <= tolerance;
    }

    /// <summary>
    /// Draws a line plus two 0.25 long arrowhead strokes at ±25 degrees; start equal to end gives a
    /// zero direction.
    /// </summary>
    public static void DrawVector(Vector3 start, Vector3 end, Color color, float duration = 0f)
    {
        Debug.DrawLine(start, end, color, duration);

        var direction = (end - start).normalized;

        Debug.DrawLine(end,
            end - Quaternion.LookRotation(direction) * Quaternion.Euler(Vector3.up * 25f) * Vector3.forward * 0.25f,
            color, duration);

        Debug.DrawLine(end,
            end - Quaternion.LookRotation(direction) * Quaternion.Euler(Vector3.up * -25f) * Vector3.forward * 0.25f,
            color, duration);
    }
    
    
    /// <summary>
    /// Fisher-Yates shuffle in place using a shared System.Random.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = randomNumberGenerator.Next(n + 1);
            (list[n], list[k]) = (list[k], list[n]);
        }
    }

    public static Vector3 AverageOfPoints(IEnumerable<Vector3> points)
    {
        var points_list = points.ToList();
        
        // Empty input divides by zero count, giving non-finite components.
        return points_list.Aggregate(Vector3.zero, (s, v) => s + v) / points_list.Count;
    }

    [Serializable]
    public class WeightedItem<T>
    {
        public float weight;
        public T item;
    }
    
    public static T GetRandomItemInWeightedList<T>(IEnumerable<WeightedItem<T>> elements)
    {
        // Items are sorted ascending by weight; an empty input throws on index 0.
        var sorted_weighted_items = elements.OrderBy(element => element.weight).ToList();

        var total_weight = sorted_weighted_items.Sum(weighted_resource => weighted_resource.weight);
        // Float Range is inclusive, so the roll may equal total_weight; the last item is returned
        // as a fallback.
        var random_in_sum = Random.Range(0, total_weight);
        var rolling_weight_acc = 0f;
        var result = sorted_weighted_items[0].item;
        foreach (var element in sorted_weighted_items)
        {
            result = element.item;
            rolling_weight_acc += element.weight;
            if (rolling_weight_acc >= random_in_sum)
            {
                return result;
            }
        }

        return result;
    }
}
