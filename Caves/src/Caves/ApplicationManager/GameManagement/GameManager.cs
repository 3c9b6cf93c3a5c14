/*
 * Hosts the FlxGame, drives it from Unity's frame updates and passes touch button presses through
 * to it. Controllers register here, and those that also implement IUpdateListener are updated each
 * frame right after the game. Lookups by type search registered controllers in registration order.
 * Changing the Lifecycle drops every registered controller at once.
 */
using Caves;
using Caves.Game;
using Caves.Game.Base;
using Caves.ApplicationManager.Provider.Interfaces;
using System.Collections.Generic;

namespace Caves.ApplicationManager.GameManagement
{
    public class GameManager : IManager
    {
        #region Fields
        
        private FlxGame _game;
        
        private readonly IUpdatePrivider _updateProvider;
        
        private readonly int _gameWidth;
        
        private readonly int _gameHeight;

        private Lifecycle _lifecycle;

        /// <summary>
        /// Subset of _baseControllers that also implement IUpdateListener, kept separately so
        /// HandleUpdate needs no type check per frame.
        /// </summary>
        private readonly List<IUpdateListener> _updateListeners;
        
        private readonly List<IBaseController> _baseControllers;

        #endregion

        #region Constructors

        public GameManager(IUpdatePrivider updateProvider, int gameWidth, int gameHeight)
        {
            _updateProvider = updateProvider;
            
            _gameWidth = gameWidth;
            _gameHeight = gameHeight;
            
            _updateListeners = new List<IUpdateListener>();
            _baseControllers = new List<IBaseController>();
        }

        #endregion

        #region Methods

        public void Init()
        {
            // The game is created in Init, not in the constructor; calling HandleUpdate or the
            // touch methods before Init or after Uninit finds _game null.
            _game = new FlxGame((uint)_gameWidth, (uint)_gameHeight, typeof(PlayState), 60);
            
            _updateProvider.EventUpdate += HandleUpdate;
        }

        public void Uninit()
        {
            _updateProvider.EventUpdate -= HandleUpdate;
            _game = null;
        }

        private void HandleUpdate()
        {
            // The game advances its frame before any controller's Update, so listeners see this
            // frame's game state.
            _game.OnEnterFrame();
            
            foreach (var updateListener in _updateListeners)
            {
                updateListener.Update();
            }
        }

        public void HandleTouchButtonPressDown(int id)
        {
            _game.handleTouchButtonPressDown(id);
        }

        public void HandleTouchButtonPressUp(int id)
        {
            _game.handleTouchButtonPressUp(id);
        }

        #endregion

        #region Controller Register

        public void RegisterController(IBaseController baseController)
        {
            // No duplicate check: registering twice adds twice, and one Unregister then removes
            // just one copy.
            _baseControllers.Add(baseController);

            var updateListener = baseController as IUpdateListener;
            
            if (updateListener != null)
            {
                _updateListeners.Add(updateListener);
            }
        }
        
        public void UnregisterController(IBaseController baseController)
        {
            _baseControllers.Remove(baseController);

            var updateListener = baseController as IUpdateListener;
            
            if (updateListener != null)
            {
                _updateListeners.Remove(updateListener);
            }
        }

        public T GetController<T>()
        {
            foreach (var controller in _baseControllers)
            {
                if (controller is T)
                {
                    return (T) controller;
                }
            }

            // No match gives default(T), which is null when T is a reference type.
            return default(T);
        }

        /// <summary>
        /// Lazy: the list is scanned only as the result is enumerated, so registering or
        /// unregistering during that enumeration makes the List enumerator throw.
        /// </summary>
        public IEnumerable<T> GetControllers<T>()
        {
            foreach (var controller in _baseControllers)
            {
                if (controller is T)
                {
                    yield return (T) controller;
                }
            }
        }

        #endregion

        public void SetLifecycle(Lifecycle lifecycle)
        {
            // Setting the current lifecycle again keeps registrations; only a real change clears
            // them.
            if (_lifecycle == lifecycle)
            {
                return;
            }

            _updateListeners.Clear();
            _baseControllers.Clear();

            _lifecycle = lifecycle;
        }
    }
}
