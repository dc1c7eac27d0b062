/*
 * Runs a set of input components once per frame. Creating an InputMoudle spawns an InputDriver
 * GameObject whose LateUpdate passes Time.deltaTime to the module's OnUpdate, which calls OnUpdate
 * on every component in the order they were added. Add creates a component, hands it the shared
 * input collection and starts it before it joins the list, so OnStart has run before the
 * component's first update. Dispose calls OnEnd on each component and then empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public sealed class InputMoudle : IDisposable, IUpdateItem
    {
        private InputMoudle()
        {
            mComponents = new List<InputComp>();

            // The driver keeps a delegate to this instance's OnUpdate, so from here on Unity ticks
            // the module every frame.
            InputDriver.Make(OnUpdate);
        }
        public List<InputComp> mComponents { get; private set; }

        /// <summary>
        /// 添加组件
        /// </summary>
        public void Add<T>(IInputCollection inputCollection) where T : InputComp, new()
        {
            T comp = new T();
            comp.SetInputCollect(inputCollection);
            comp.OnStart();
            mComponents.Add(comp);//添加组件
        }
        /// <summary>
        /// 获取组件
        /// </summary>
        public InputComp Get<T>() where T : InputComp, new()
        {
            // Matches by runtime type, so a component derived from T also matches; the first match
            // in insertion order wins, and null means none was added.
            if (mComponents != null)
            {
                for (int i = 0; i < mComponents.Count; i++)
                {
                    if (mComponents[i] is T)
                    {
                        return mComponents[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
           

            for (int i = 0; i < mComponents.Count; i++)
            {
                mComponents[i].OnEnd();
            }
            if (mComponents != null)
            {
                mComponents.Clear();
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        public bool OnUpdate(float t)
        {
            if (mComponents != null)
            {
                for (int i = 0; i < mComponents.Count; i++)
                {
                    mComponents[i].OnUpdate();
                }
            }
            // The driver ignores this result.
            return true;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public static InputMoudle CreateInputMoudle()
        {
            InputMoudle moudle = new InputMoudle();
            return moudle;
        }
    }

    public class InputDriver : MonoBehaviour
    {
        Func<float, bool> mFn;

        void LateUpdate()
        {
            if (mFn != null)
            {
                mFn(Time.deltaTime);
            }
        }

        public static void Make(Func<float, bool> fn)
        {
            // Each call makes a separate GameObject named InputDriver, so every module has its own
            // driver.
            GameObject container = new GameObject("InputDriver");
            InputDriver driver = container.AddComponent<InputDriver>();
            driver.mFn = fn;
        }
    }
}
