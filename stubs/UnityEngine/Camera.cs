// Stand-in for the camera: an orthographic camera over a fixed 1920x1080 screen (108 pixels per unit at size 5).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var cam = transform.position;
            return new Vector3(cam.x + (position.x - 960f) / 540f * orthographicSize,
                cam.y + (position.y - 540f) / 540f * orthographicSize, cam.z + position.z);
        }
    }
}
