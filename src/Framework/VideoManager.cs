/*
 * Plays videos through a pool of YVideoPlayer objects and tells C# or Lua callers when a clip they
 * asked for is done. Each Play overload that takes a listener first stores the callback under the
 * video path. It then calls the matching bool Play method, which takes a player from the pool,
 * copies the shared mute and volume onto it, sets a render mode and the file-or-URL flag, starts
 * it and adds it to the playing list. OnTick, registered in Awake, walks that list each frame,
 * marks loaded players as prepared and releases stopped ones; a release fires and removes every
 * listener of the player's path. A start that fails fires the path's listeners at once, and
 * removing the last listener of a path through StopVideo stops the first player on that path.
 */
using System;
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

namespace Framework
{
	/// <summary>
	/// Awake must run before any other member, since it creates the pool, the playing list and both
	/// listener maps that every method reads.
	/// </summary>
	public class VideoManager : MonoSingleton<VideoManager>
    {
		/// <summary>
		/// 缓存对象数量
		/// </summary>
		private const int MaxVideoCount = 10;

		/// <summary>
		/// 是否暂停
		/// </summary>
		private bool _isPause;

		/// <summary>
		/// 视频音量
		/// </summary>
		private float _volume;

		/// <summary>
		/// 是否静音
		/// </summary>
		private bool _mute;

		/// <summary>
		/// videoplayer 对象池，缓存数 MaxVideoCount
		/// </summary>
		private ObjectPool<YVideoPlayer> _poolVideoPlayer;

		/// <summary>
		/// 正在播放的视频列表
		/// </summary>
		private List<YVideoPlayer> _listPlayingVideoPlayer;

		/// <summary>
		/// C#层视频播放监听
		/// </summary>
		private Dictionary<string, List<Action>> _mapPath2csListener;

		/// <summary>
		/// Lua层视频播放监听
		/// </summary>
		private Dictionary<string, List<LuaListener>> _mapPath2luaListener;

		public override void Awake()
		{
			base.Awake();

			_volume = 1f;
			_mute = false;
			_isPause = false;

			// The list capacity only presizes it; the real bound on running clips is the pool's
			// IsUpToMax check in each bool Play method.
			_poolVideoPlayer = new ObjectPool<YVideoPlayer>(MaxVideoCount);
			_listPlayingVideoPlayer = new List<YVideoPlayer>(MaxVideoCount);
			_mapPath2csListener = new Dictionary<string, List<Action>>();
			_mapPath2luaListener = new Dictionary<string, List<LuaListener>>();

			// Without this registration, finished players would stay in the list and their
			// listeners would fire only through Clear or a failed start.
			Scheduler.instance.AddFrameListener(1, OnTick);
		}

		/// <summary>
		/// Each release stops a player that has a path and fires that path's listeners, so
		/// callbacks can run from inside Clear.
		/// </summary>
		public void Clear()
		{
			// Walking backward lets RemoveAt drop the current slot without shifting players not
			// yet visited.
			for (int i = _listPlayingVideoPlayer.Count - 1; i >= 0; i--)
			{
				YVideoPlayer player = _listPlayingVideoPlayer[i];
				ReleaseVideoPlayer(player);
				_listPlayingVideoPlayer.RemoveAt(i);
			}
		}

		/// <summary>
		/// 设置是否暂停
		/// </summary>
		/// <param name="isPause">If set to <c>true</c> is pause.</param>
		public void SetIsPause(bool isPause)
		{
			// Only the stored flag changes; nothing is sent to the playing players here.
			if (_isPause != isPause)
			{
				_isPause = isPause;
			}
		}

		/// <summary>
		/// 设置音量
		/// </summary>
		/// <param name="volume">Volume.</param>
		public void SetVolume(float volume)
		{
			// Changes smaller than float.Epsilon count as no change, so setting 0.5 twice does no
			// work; a real change is pushed to every playing player, and players started later
			// read _volume as they start.
			if (Mathf.Abs(_volume - volume) >= float.Epsilon)
			{
				_volume = volume;

				for (int i = 0; i < _listPlayingVideoPlayer.Count; i++)
				{
					_listPlayingVideoPlayer[i].SetVolume(_volume);
				}
			}
		}

		/// <summary>
		/// 设置是否静音
		/// </summary>
		/// <param name="mute">If set to <c>true</c> mute.</param>
		public void SetMute(bool mute)
		{
			// Only a real change of the flag is pushed to the playing players; new players copy
			// _mute when they start.
			if (_mute != mute)
			{
				_mute = mute;

				for (int i = 0; i < _listPlayingVideoPlayer.Count; i++)
				{
					_listPlayingVideoPlayer[i].SetMute(_mute);
				}
			}
		}

		/// <summary>
		/// C#全屏播放本地视频
		/// </summary>
		public void PlayFullScreenVideoFile(string path, Action callback)
		{
			List<Action> callbackList;
			// Listeners are keyed by path, not by player, so two callers of the same path share
			// one list, and all of it fires when any player on that path is released.
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			// The callback is stored before the start attempt so that a failed start can still
			// reach it through InvokeVideoListener.
			callbackList.Add(callback);

			if (!PlayFullScreenVideoFile(path))
			{
				// A failed start fires and clears every listener of this path, including ones left
				// by an earlier call; e.g. caller A plays P, caller B plays P while the pool
				// reports IsUpToMax, and both callbacks run now while A's clip goes on with no
				// listener.
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#全屏播放本地视频
		/// </summary>
		public void PlayFullScreenVideoFile(string path, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			// The function and table are wrapped together in one LuaListener so StopVideo can
			// later match the pair.
			callbackList.Add(new LuaListener(callback, callObject));

			if (!PlayFullScreenVideoFile(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#场景播放本地视频
		/// </summary>
		public void PlaySceneVideoFile(string path, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			// Same register-then-start order as the full-screen overloads; only the start call
			// differs.
			if (!PlaySceneVideoFile(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#场景播放本地视频
		/// </summary>
		public void PlaySceneVideoFile(string path, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			callbackList.Add(new LuaListener(callback, callObject));

			if (!PlaySceneVideoFile(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#RenderTexture播放本地视频
		/// </summary>
		public void PlayTextureVideoFile(string path, RenderTexture texture, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			callbackList.Add(new LuaListener(callback, callObject));

			// If the texture start fails, the Lua listener just added fires at once along with any
			// others on this path.
			if (!PlayTextureVideoFile(path, texture))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#RenderTexture播放本地视频
		/// </summary>
		public void PlayTextureVideoFile(string path, RenderTexture texture, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			if (!PlayTextureVideoFile(path, texture))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#材质球播放本地视频
		/// </summary>
		public void PlayMaterialVideoFile(string path, Material material, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
            callbackList.Add(new LuaListener(callback, callObject));

            // A failed material start fires the listeners right away, before this method returns.
            if (!PlayMaterialVideoFile(path, material))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#材质球播放本地视频
		/// </summary>
		public void PlayMaterialVideoFile(string path, Material material, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			if (!PlayMaterialVideoFile(path, material))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#全屏播放网络url视频
		/// </summary>
		public void PlayFullScreenVideoUrl(string path, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			// URL overloads follow the same flow; the path string here is the URL, and it is also
			// the listener key.
			if (!PlayFullScreenVideoUrl(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#全屏播放网络url视频
		/// </summary>
		public void PlayFullScreenVideoUrl(string path, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			callbackList.Add(new LuaListener(callback, callObject));

			if (!PlayFullScreenVideoUrl(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#场景播放网络url视频
		/// </summary>
		public void PlaySceneVideoUrl(string path, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			if (!PlaySceneVideoUrl(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#场景播放网络url视频
		/// </summary>
		public void PlaySceneVideoUrl(string path, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			callbackList.Add(new LuaListener(callback, callObject));

			if (!PlaySceneVideoUrl(path))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#RenderTexture播放网络url视频
		/// </summary>
		public void PlayTextureVideoUrl(string path, RenderTexture texture, Action callback)
		{
			List<Action> callbackList;
			if (!_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<Action>();
				_mapPath2csListener.Add(path, callbackList);
			}
			callbackList.Add(callback);

			if (!PlayTextureVideoUrl(path, texture))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C#RenderTexture播放网络url视频
		/// </summary>
		public void PlayTextureVideoUrl(string path, RenderTexture texture, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (!_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				callbackList = new List<LuaListener>();
				_mapPath2luaListener.Add(path, callbackList);
			}
			callbackList.Add(new LuaListener(callback, callObject));

			if (!PlayTextureVideoUrl(path, texture))
			{
				InvokeVideoListener(path);
			}
		}

		/// <summary>
		/// C# 移除视频播放监听（注意：回调里调用StopVideo则视频将会被停止）
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="callback">Callback.</param>
		public void StopVideo(string path, Action callback)
		{
			List<Action> callbackList;
			// The stop check runs only when the C# map has an entry for the path; a path with only
			// Lua listeners is not checked by this overload.
			if (_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				// Remove drops only the first matching delegate, so a callback added twice for a
				// path needs two calls.
				callbackList.Remove(callback);

				// 没有监听器，停止视频播放
				CheckStopVideo(path);
			}
		}

		/// <summary>
		/// C# 移除视频播放监听（注意：回调里调用StopVideo则视频将会被停止）
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="callback">Callback.</param>
		public void StopVideo(string path, LuaFunction callback, LuaTable callObject)
		{
			List<LuaListener> callbackList;
			if (_mapPath2luaListener.TryGetValue(path, out callbackList))
			{
				for (int i = 0; i < callbackList.Count; ++i)
				{
					// Matching goes through LuaListener.Equals on the function and table pair, and
					// only the first match is removed.
					if (callbackList[i].Equals(callback, callObject))
					{
						callbackList.RemoveAt(i);
						break;
					}
				}

				// 没有监听器，停止视频播放
				CheckStopVideo(path);
			}
		}

		/// <summary>
		/// C#全屏播放本地视频
		/// </summary>
		/// <returns><c>true</c>, if full screen video file was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public bool PlayFullScreenVideoFile(string path)
		{
			// When the pool reports IsUpToMax, no player is taken and false tells the caller that
			// nothing started.
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			// Mute and volume are set before Play, so the clip starts with the manager-wide
			// settings.
			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.Overlay);
			player.SetIsUrl(false);
			// Overlay mode renders against Camera.main.
			player.Play(path, Camera.main);
			// Being in the playing list is what lets OnTick, SetVolume, SetMute and StopVideo
			// reach this player.
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#场景播放本地视频
		/// </summary>
		/// <returns><c>true</c>, if scene video file was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public bool PlaySceneVideoFile(string path)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.SceneMovie);
			player.SetIsUrl(false);
			// Scene mode passes no camera or target to Play, only the path.
			player.Play(path);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#RenderTexture播放本地视频
		/// </summary>
		/// <returns><c>true</c>, if texture video file was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		/// <param name="texture">Texture.</param>
		public bool PlayTextureVideoFile(string path, RenderTexture texture)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.RenderTexture);
			player.SetIsUrl(false);
			// RenderTexture mode draws into the texture given by the caller.
			player.Play(path, texture);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#材质球播放本地视频
		/// </summary>
		/// <returns><c>true</c>, if material video file was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		/// <param name="material">Material.</param>
		public bool PlayMaterialVideoFile(string path, Material material)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.Material);
			player.SetIsUrl(false);
			// Material mode passes the caller's material to Play.
			player.Play(path, material);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#全屏播放网络url视频
		/// </summary>
		/// <returns><c>true</c>, if full screen video url was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public bool PlayFullScreenVideoUrl(string path)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.Overlay);
			// Differs from the file overload only in SetIsUrl(true).
			player.SetIsUrl(true);
			player.Play(path, Camera.main);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#场景播放网络url视频
		/// </summary>
		/// <returns><c>true</c>, if scene video url was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		public bool PlaySceneVideoUrl(string path)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.SceneMovie);
			player.SetIsUrl(true);
			player.Play(path);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C#RenderTexture播放网络url视频
		/// </summary>
		/// <returns><c>true</c>, if texture video url was played, <c>false</c> otherwise.</returns>
		/// <param name="path">Path.</param>
		/// <param name="texture">Texture.</param>
		public bool PlayTextureVideoUrl(string path, RenderTexture texture)
		{
			if (_poolVideoPlayer.IsUpToMax())
			{
				return false;
			}

			YVideoPlayer player = _poolVideoPlayer.Retain(this.gameObject);
			player.SetMute(_mute);
			player.SetVolume(_volume);
			player.SetRenderMode(YVideoRenderMode.RenderTexture);
			player.SetIsUrl(true);
			player.Play(path, texture);
			_listPlayingVideoPlayer.Add(player);

			return true;
		}

		/// <summary>
		/// C# 移除视频播放监听（注意：直接停止视频播放）
		/// </summary>
		/// <param name="path">Path.</param>
		public void StopVideo(string path)
		{
			// Only the first player whose GetVideoPath equals path is stopped; the method then
			// returns, so other players on the same path keep running.
			for (int i = 0; i < _listPlayingVideoPlayer.Count; i++)
			{
				YVideoPlayer player = _listPlayingVideoPlayer[i];
				if (player.GetVideoPath() == path)
				{
					// Listener entries are dropped before Stop, so when OnTick later releases this
					// player, InvokeVideoListener finds nothing and no callback fires for a stop
					// made here.
					_mapPath2csListener.Remove(path);
					_mapPath2luaListener.Remove(path);
					// The player stays in the playing list here; OnTick releases it once IsPlaying
					// returns false.
					player.Stop();

					return;
				}
			}
		}

		/// <summary>
		/// 逻辑更新
		/// </summary>
		private void OnTick(float deltaTime)
		{
			// The backward walk keeps RemoveAt inside the loop from skipping the next player.
			for (int i = _listPlayingVideoPlayer.Count - 1; i >= 0; i--)
			{
				YVideoPlayer player = _listPlayingVideoPlayer[i];
				// A player that is not playing, for any reason, counts as finished: it is
				// released, its path's listeners fire, and it leaves the list.
				if (!player.IsPlaying())
				{
					// 视频播放完成
					ReleaseVideoPlayer(player);
					_listPlayingVideoPlayer.RemoveAt(i);
				}
				else
				{
					if (player.IsLoading)
					{
						// Prepared is called on each tick where IsLoading still holds and GetFrame
						// is above 1.
						if (player.GetFrame() > 1)
						{
							// 视频加载完成
							player.Prepared();
						}
					}
				}
			}
		}

		/// <summary>
		/// 回收视频播放器
		/// </summary>
		private void ReleaseVideoPlayer(YVideoPlayer videoPlayer)
		{
			// 停止视频
			string path = videoPlayer.GetVideoPath();
			// A player without a path skips Stop and the listener call and goes straight back to
			// the pool.
			if (path != null)
			{
				videoPlayer.Stop();
				// The callbacks run before Release, so this player is not yet back in the pool,
				// and a callback that plays the path again gets a different player.
				InvokeVideoListener(path);
			}

			// Release comes last, after Stop and all callbacks for the path.
			_poolVideoPlayer.Release(videoPlayer);
		}

		/// <summary>
		/// 回调监听
		/// </summary>
		/// <param name="path">Path.</param>
		private void InvokeVideoListener(string path)
		{
			List<Action> callbackList;
			if (_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				// Every listener for the path fires once. The entry is taken out first, so a
				// listener that plays the path again waits for the new clip. A clip that ends and
				// a start that fails both arrive here, so a listener cannot tell the two apart.
				_mapPath2csListener.Remove(path);
				for (int i = 0; i < callbackList.Count; i++)
				{
					callbackList[i].Invoke();
				}
			}

			List<LuaListener> callbackList2;
			if (_mapPath2luaListener.TryGetValue(path, out callbackList2))
			{
				// Lua listeners fire after all C# listeners of the path, and their entry is
				// removed the same way first.
				_mapPath2luaListener.Remove(path);
				for (int i = 0; i < callbackList2.Count; i++)
				{
					callbackList2[i].Invoke();
				}
			}
		}

		/// <summary>
		/// 没有监听器，停止视频
		/// </summary>
		/// <param name="path">Path.</param>
		private void CheckStopVideo(string path)
		{
			// Listeners of both kinds for the path are summed, and a missing entry counts as zero.
			int count = 0;

			List<Action> callbackList;
			if (_mapPath2csListener.TryGetValue(path, out callbackList))
			{
				count += callbackList.Count;
			}

			List<LuaListener> callbackList2;
			if (_mapPath2luaListener.TryGetValue(path, out callbackList2))
			{
				count += callbackList2.Count;
			}

			// A count of zero means no caller waits on the path, so StopVideo(path) stops its
			// first playing player; with even one Lua or C# listener left, the clip keeps going.
			if (count <= 0)
			{
				StopVideo(path);
			}
		}
	}
}
