/*
 * Singleton hub that keeps, per AppEvent, one list of C# actions and one of Lua callback pairs,
 * and runs them on Dispatch. Escape, pause and resume each have a trigger that only dispatches
 * that event. C# listeners for an event run before Lua ones, each group in the order added. Adding
 * never checks for duplicates, so an action or Lua pair registered twice runs twice per dispatch.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace Framework
{
    public class AppEventDispatcher : Singleton<AppEventDispatcher>
    {
        /// <summary>
        /// An event's list is created on its first AddListener and kept even when emptied; Clear
        /// drops every list at once.
        /// </summary>
        private Dictionary<AppEvent, List<Action>> _mapEvent2csListener = new Dictionary<AppEvent, List<Action>>();
        private Dictionary<AppEvent, List<LuaListener>> _mapEvent2luaListener = new Dictionary<AppEvent, List<LuaListener>>();

        public void Clear()
        {
            _mapEvent2csListener.Clear();
            _mapEvent2luaListener.Clear();
        }

        public void AddListener(AppEvent appEvent, Action action)
        {
            List<Action> evnetList;
            if (!_mapEvent2csListener.TryGetValue(appEvent, out evnetList))
            {
                evnetList = new List<Action>();
                _mapEvent2csListener.Add(appEvent, evnetList);
            }

            evnetList.Add(action);
        }

        public void RemoveListener(AppEvent appEvent, Action action)
        {
            List<Action> evnetList;
            if (_mapEvent2csListener.TryGetValue(appEvent, out evnetList))
            {
                // List.Remove drops only the first matching delegate, so one of two duplicate
                // registrations survives.
                evnetList.Remove(action);
            }
        }

        public void AddListener(AppEvent appEvent, LuaFunction callback, LuaTable callObject)
        {
            List<LuaListener> evnetList;
            if (!_mapEvent2luaListener.TryGetValue(appEvent, out evnetList))
            {
                evnetList = new List<LuaListener>();
                _mapEvent2luaListener.Add(appEvent, evnetList);
            }

            evnetList.Add(new LuaListener(callback, callObject));
        }

        public void RemoveListener(AppEvent appEvent, LuaFunction callback, LuaTable callObject)
        {
            List<LuaListener> evnetList;
            if (_mapEvent2luaListener.TryGetValue(appEvent, out evnetList))
            {
                for(int i = 0, size = evnetList.Count; i < size; i++)
                {
                    // Matches on the callback and table pair and removes only the first match; the
                    // break also stops the index walk from running past the shortened list, since
                    // size was read before the removal.
                    if (evnetList[i].Equals(callback, callObject))
                    {
                        evnetList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        public void TriggerEscape()
        {
            Dispatch(AppEvent.Escape);
        }

        public void TriggerPause()
        {
            Dispatch(AppEvent.Pause);
        }

        public void TriggerResume()
        {
            Dispatch(AppEvent.Resume);
        }

        public void Dispatch(AppEvent appEvent)
        {
            List<Action> csharpEvent;
            if (_mapEvent2csListener.TryGetValue(appEvent, out csharpEvent))
            {
                // The list is copied first, so a listener that removes an entry during dispatch
                // neither breaks the walk nor runs the removed one.
                foreach (var listener in csharpEvent.ToArray())
                {
                    // A listener added during this dispatch is not in the copy, so it first runs
                    // on the next dispatch.
                    if (csharpEvent.Contains(listener))
                        listener();
                }
            }

            List<LuaListener> luaEvent;
            if (_mapEvent2luaListener.TryGetValue(appEvent, out luaEvent))
            {
                // Lua listeners are walked the same way, after every C# listener for the event has
                // run.
                foreach (var listener in luaEvent.ToArray())
                {
                    if (luaEvent.Contains(listener))
                        listener.Invoke();
                }
            }
        }
    }
}
