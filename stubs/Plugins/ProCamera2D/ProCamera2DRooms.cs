// Stand-in for the ProCamera2D plug-in: the rooms extension, whose current room bounds the
// camera, and the types it uses.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>Base of the ProCamera2D extensions; they sit on the ProCamera2D object.</summary>
    public abstract class BasePC2D : MonoBehaviour
    {
    }

    public enum EaseType
    {
        EaseInOut
    }

    public class Room
    {
        /// <summary>x and y are the centre of the room in world units; width and height its size.</summary>
        public Rect Dimensions;
    }

    public class ProCamera2DRooms : BasePC2D
    {
        /// <summary>Set up by the scene and extended by AddRoom.</summary>
        public List<Room> Rooms = new List<Room>();

        private int _currentRoomIndex = -1;

        /// <summary>The room the camera is kept in; null before a room is entered.</summary>
        public Room CurrentRoom =>
            _currentRoomIndex >= 0 && _currentRoomIndex < Rooms.Count ? Rooms[_currentRoomIndex] : null;

        /// <summary>
        /// Appends a room centred at (roomX, roomY). Transitions and zoom are not kept: entering a
        /// room is immediate and the camera size does not change.
        /// </summary>
        public void AddRoom(float roomX, float roomY, float roomWidth, float roomHeight,
            float transitionDuration = 1f, EaseType transitionEaseType = EaseType.EaseInOut,
            bool scaleToFit = false, bool zoom = false, float zoomScale = 1.5f, string id = "")
        {
            Rooms.Add(new Room { Dimensions = new Rect(roomX, roomY, roomWidth, roomHeight) });
        }

        /// <summary>Makes the room the camera's bounds from now on; an unknown index is ignored.</summary>
        public void EnterRoom(int roomIndex, bool useTransition = true)
        {
            if (roomIndex < 0 || roomIndex >= Rooms.Count)
            {
                Debug.LogWarning("ProCamera2DRooms: no room " + roomIndex);
                return;
            }

            _currentRoomIndex = roomIndex;
        }
    }
}
