/*
 * An auto-scrolling camera: each MoveCamera call moves x forward by a fixed 1.1 and snaps y to the
 * tracked object's y. It starts at the centre of the game area from ConfigManager. BorderLeft and
 * BorderRight derive the visible horizontal span from Position, with an extra 10-unit margin on
 * the left.
 */
using DG.Tweening;
using UnityEngine;
using Caves.ApplicationManager;

namespace Caves.CameraControl
{
    public class CameraControlRunnerBase : ICameraControl
    {
        public FlxPoint Position { get; private set; }

        private FlxObject _trackObject;

        /// <summary>
        /// Applied once per MoveCamera call, so scroll speed depends on how often MoveCamera is
        /// called.
        /// </summary>
        private const float ShiftSpeed = 1.1f;

        public CameraControlRunnerBase()
        {
            Position = new FlxPoint(AM.I.ConfigManager.GameWidth / 2f, AM.I.ConfigManager.GameHeight / 2f);
        }

        public void TrackObject(FlxObject track)
        {
            _trackObject = track;
            UpdateVertical();
        }

        /// <summary>
        /// With GameWidth 320 and x at 160, BorderLeft is 160 - 160 - 10 = -10 and BorderRight is
        /// 320.
        /// </summary>
        public int BorderLeft { get { return (int)(Position.x - AM.I.ConfigManager.GameWidth / 2f - 10); } }
        public int BorderRight { get { return (int)(Position.x + AM.I.ConfigManager.GameWidth / 2f); } }

        public void MoveCamera()
        {
            // With no tracked object, y keeps its last value and only x advances.
            UpdateVertical();
            UpdateHorizontal();
        }

        private void UpdateHorizontal()
        {
            Position.x += ShiftSpeed;
        }

        private void UpdateVertical()
        {
            if (_trackObject != null)
                Position.y = _trackObject.y;
        }
    }
}
