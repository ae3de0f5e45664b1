// Stand-in for the ProCamera2D plug-in: the camera that follows its targets, kept inside the
// current room of ProCamera2DRooms.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        private static ProCamera2D _instance;
        private Camera _gameCamera;

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        /// <summary>The ProCamera2D of the running scenes, found again once it is destroyed.</summary>
        public static ProCamera2D Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ProCamera2D>();
                }

                return _instance;
            }
        }

        /// <summary>The Camera on this object.</summary>
        public Camera GameCamera
        {
            get
            {
                if (_gameCamera == null)
                {
                    _gameCamera = GetComponent<Camera>();
                }

                return _gameCamera;
            }
        }

        /// <summary>
        /// Follows the target with the given horizontal and vertical influence (weights of the
        /// average). The move is immediate: duration is not used.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f,
            float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2))
        {
            var target = new CameraTarget
            {
                TargetTransform = targetTransform,
                TargetInfluenceH = targetInfluenceH,
                TargetInfluenceV = targetInfluenceV,
                TargetOffset = targetOffset
            };
            CameraTargets.Add(target);
            return target;
        }

        /// <summary>
        /// Moves to the influence-weighted average x and y of the live targets (plus their
        /// offsets), keeps z, then keeps the view inside the current room; a room smaller than
        /// the view centres it.
        /// </summary>
        protected virtual void LateUpdate()
        {
            var position = transform.position;
            float sumX = 0f, weightX = 0f, sumY = 0f, weightY = 0f;
            foreach (var target in CameraTargets)
            {
                if (target.TargetTransform == null) continue;

                var targetPosition = target.TargetTransform.position;
                sumX += (targetPosition.x + target.TargetOffset.x) * target.TargetInfluenceH;
                weightX += target.TargetInfluenceH;
                sumY += (targetPosition.y + target.TargetOffset.y) * target.TargetInfluenceV;
                weightY += target.TargetInfluenceV;
            }

            if (weightX > 0f) position.x = sumX / weightX;
            if (weightY > 0f) position.y = sumY / weightY;

            var rooms = GetComponent<ProCamera2DRooms>();
            var room = rooms != null ? rooms.CurrentRoom : null;
            if (room != null && GameCamera != null)
            {
                var halfHeight = GameCamera.orthographicSize;
                var halfWidth = halfHeight * GameCamera.aspect;
                position.x = KeepInside(position.x, halfWidth, room.Dimensions.x, room.Dimensions.width);
                position.y = KeepInside(position.y, halfHeight, room.Dimensions.y, room.Dimensions.height);
            }

            transform.position = position;
        }

        private static float KeepInside(float value, float halfView, float roomCentre, float roomSize)
        {
            var halfRoom = roomSize / 2f;
            if (halfRoom <= halfView) return roomCentre;

            return Mathf.Clamp(value, roomCentre - halfRoom + halfView, roomCentre + halfRoom - halfView);
        }
    }

    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
        public Vector2 TargetOffset;
    }
}
