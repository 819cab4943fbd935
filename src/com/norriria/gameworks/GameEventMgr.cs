using System.Collections.Generic;
using System.Linq;

namespace com.norriria.gameworks
{
    public delegate void GameEventHandler(int key, params object[] args);

    /// <summary>
    /// Keys of the events every part of the game can listen to.
    /// </summary>
    public static class TGlobalEvents
    {
        public const int PAUSE_GAME = 1;
        public const int LIVE_GAME = 2;
    }

    public class TEventLayer
    {
        public enum LayerEnum
        {
            AUDIO_EVT,
        }
    }

    /// <summary>
    /// An object that subscribes its handlers to the event bus and takes them off again.
    /// </summary>
    public interface IGameEventReceiver
    {
        void RegisterEvents();
        void UnRegisterEvents();
    }

    /// <summary>
    /// Event bus. Each handler is registered under an event key and a layer; registering the same
    /// handler twice under the same key and layer keeps one entry. Publish calls every handler of
    /// the key, layer by layer in enum order and in subscription order within a layer, with the key
    /// and the arguments. Handlers may subscribe or unsubscribe while an event is being sent; the
    /// change applies from the next Publish.
    /// </summary>
    public class GameEventMgr
    {
        private class Entry
        {
            public int Key;
            public TEventLayer.LayerEnum Layer;
            public GameEventHandler Handler;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public void Subscribe(int key, GameEventHandler handler, TEventLayer.LayerEnum layer)
        {
            if (IndexOf(key, handler, layer) >= 0)
            {
                return;
            }
            entries.Add(new Entry() { Key = key, Layer = layer, Handler = handler });
        }

        public void Unsubscribe(int key, GameEventHandler handler, TEventLayer.LayerEnum layer)
        {
            int index = IndexOf(key, handler, layer);
            if (index >= 0)
            {
                entries.RemoveAt(index);
            }
        }

        public void Publish(int key, params object[] args)
        {
            // A copy, in layer order (OrderBy is stable, so subscription order holds within a layer).
            List<Entry> targets = entries.Where(e => e.Key == key).OrderBy(e => e.Layer).ToList();
            foreach (Entry e in targets)
            {
                e.Handler(key, args);
            }
        }

        private int IndexOf(int key, GameEventHandler handler, TEventLayer.LayerEnum layer)
        {
            return entries.FindIndex(e => e.Key == key && e.Layer == layer && e.Handler == handler);
        }
    }
}
