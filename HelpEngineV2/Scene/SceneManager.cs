/*
 * Static facade over a single SceneManager that keeps named scenes and switches which one is
 * active among the game's components. InitializeSceneManager must run before LoadScene or
 * StartScene, since both use the static instance. LoadScene registers and initialises a scene.
 * Navigate adds the target scene disabled and hidden, and either runs a transition or finishes at
 * once. Navigated then removes the old scene and enables the new one.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace HelpEngineV2.Scene
{
   /// <summary>
   /// 场景切换管理
   /// 
   /// 将管理切换、初始化工作
   /// </summary>
    public class SceneManager
    {
        /// <summary>
        /// Stays null until InitializeSceneManager runs.
        /// </summary>
        static SceneManager Manager = null;

        public SceneBase CurrentScene { get; private set; }
        Game Game;
        /// <summary>
        /// Holds the navigation state while a transition runs, because the completion event carries
        /// only the sender.
        /// </summary>
        object TempState = null;

        /// <summary>
        /// 命名场景池
        /// </summary>
        public Dictionary<string, SceneBase> ScenePool;

        /// <summary>
        /// 得到命名场景
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public SceneBase this[string name]
        {
            get
            {
                // An unknown name throws KeyNotFoundException.
                return ScenePool[name];
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="game"></param>
        public static void InitializeSceneManager(Game game)
        {
            // Calling this again replaces the manager and empties the scene pool.
            Manager = new SceneManager(game);
        }

        SceneManager(Game game)
        {
            Game = game;
            ScenePool = new Dictionary<string, SceneBase>();
        }

        /// <summary>
        /// 开始场景
        /// </summary>
        /// <param name="name">场景名字</param>
        /// <param name="state">传递状态</param>
        public static void StartScene(string name, object state)
        {
            // Always navigates without a transition.
            Manager.Navigate(name, state);
        }

        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="scene"></param>
        public static void LoadScene(SceneBase scene)
        {
            // A scene with the same name replaces the earlier entry. The scene is then given the
            // manager and initialised again on every load.
            if (Manager.ScenePool.ContainsKey(scene.Name))
                Manager.ScenePool[scene.Name] = scene;
            else
            {
                Manager.ScenePool.Add(scene.Name, scene);
            }
            scene.LoadSceneManager(Manager);
            scene.Initialize();
        }

        /// <summary>
        /// 切换场景
        /// </summary>
        /// <param name="name">场景名字</param>
        public void Navigate(string name,object state)
        {
            this.Navigate(name, state, null);
        }

        /// <summary>
        /// 切换场景
        /// </summary>
        /// <param name="name"></param>
        public void Navigate(string name, object state, TransitionScene transition)
        {
            //正在切换进来的场景不再切换
            if (ScenePool.ContainsKey(name) && (ScenePool[name] == CurrentScene || !Game.Components.Contains(ScenePool[name])))
            {
                //获取下个场景
                TempState = state;
                // Reaching here means the name is registered, and the scene is either the current
                // one or not yet in Game.Components. Unknown names, and scenes already being
                // added, are ignored silently.
                SceneBase newScene = ScenePool[name];
                //执行当前场景退出引用
                if (CurrentScene != null)
                {
                    // The outgoing scene learns of the switch first, getting the incoming scene
                    // and state.
                    CurrentScene.OnNavigatingFrom(new NavigationEventArgs(newScene, state));
                }
                // The new scene stays inactive until Navigated enables it. Navigating to the
                // current scene briefly disables it and does not add it twice.
                newScene.Enabled = false;
                newScene.Visible = false;
                //添加下一场景
                if (newScene != CurrentScene)
                    Game.Components.Add(newScene);

                //判断有没有切换场景
                if (transition != null)
                {
                    // The transition gets both scenes, and its completion handler later finishes
                    // the switch.
                    transition.FromScene = CurrentScene;
                    transition.ToScene = newScene;
                    transition.TransitionComplated += new EventHandler(transition_TransitionComplated);
                    Game.Components.Add(transition);
                }
                else
                {
                    // Without a transition, the switch completes within this call.
                    Navigated(newScene, state);
                }
            }
        }

        /// <summary>
        /// 场景已经进入下个场景
        /// </summary>
        /// <param name="toScene"></param>
        /// <param name="state"></param>
        void Navigated(SceneBase toScene, object state)
        {
            // This runs before CurrentScene is reassigned, so the new scene receives the previous
            // one. Going from A to B, B gets A, and null on the first navigation.
            toScene.OnNavigatedTo(new NavigationEventArgs(CurrentScene, state));
            if (CurrentScene != toScene)
                Game.Components.Remove(CurrentScene);
            //显示下个场景
            CurrentScene = toScene;
            toScene.Enabled = true;
            toScene.Visible = true;
        }

        /// <summary>
        /// 切换结束，运行回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void transition_TransitionComplated(object sender, EventArgs e)
        {
            TransitionScene scene = sender as TransitionScene;
            // The handler is detached before the transition is removed and disposed, so the
            // transition does not keep the manager subscribed.
            scene.TransitionComplated -= new EventHandler(transition_TransitionComplated);
            Game.Components.Remove(scene);
            scene.Dispose();

            // Finishes with the state saved in Navigate.
            Navigated(scene.ToScene, TempState);
        }
    }

    /// <summary>
    /// 场景导航参数
    /// </summary>
    public sealed class NavigationEventArgs : EventArgs
    {
        /// <summary>
        /// 相关场景
        /// </summary>
        public SceneBase Scene;

        /// <summary>
        /// 用于交换数据的Object
        /// </summary>
        public object State;

        /// <summary>
        /// In OnNavigatingFrom, Scene is the incoming scene; in OnNavigatedTo, it is the previous
        /// one.
        /// </summary>
        public NavigationEventArgs(SceneBase scene, object state)
        {
            Scene = scene;
            State = state;
        }
    }
}
