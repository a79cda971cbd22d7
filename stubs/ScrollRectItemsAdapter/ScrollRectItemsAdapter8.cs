// Stand-in for frame8's ScrollRectItemsAdapter8 (one view holder per item, made or reused, laid out top-down under the content)
using System.Collections.Generic;
using UnityEngine;

namespace frame8.Logic.Misc.Visual.UI.ScrollRectItemsAdapter
{
    [System.Serializable]
    public class BaseParams
    {
        public RectTransform content;
    }

    public class BaseItemViewsHolder
    {
        public RectTransform root;
        public int itemIndex;

        public virtual void CollectViews() { }
    }

    public abstract class ScrollRectItemsAdapter8<TParams, TItemViewsHolder>
        where TParams : BaseParams where TItemViewsHolder : BaseItemViewsHolder, new()
    {
        protected TParams _Params;
        readonly List<TItemViewsHolder> holders = new List<TItemViewsHolder>();

        protected void Init(TParams parms) => _Params = parms;

        // Items 0..count-1 get a view holder (the spare ones are hidden), each placed below the previous one.
        public virtual void ChangeItemCountTo(int itemsCount)
        {
            float y = 0;
            for (int i = 0; i < holders.Count || i < itemsCount; i++)
            {
                if (i >= itemsCount)
                {
                    holders[i].root.gameObject.SetActive(false);
                    continue;
                }
                // Every item gets its own holder here, and spare holders stay hidden rather than
                // destroyed, unlike the real adapter, which keeps holders only for items in view
                // and recycles them while scrolling.
                if (i == holders.Count) holders.Add(new TItemViewsHolder());
                var vh = holders[i];
                vh.itemIndex = i;
                InitOrUpdateItemViewHolder(vh);
                if (vh.root.parent != _Params.content) vh.root.SetParent(_Params.content, false);
                vh.root.gameObject.SetActive(true);
                vh.root.localPosition = new Vector3(0, y, 0);
                y -= GetItemHeight(i);
            }
        }

        protected abstract float GetItemHeight(int index);
        protected abstract void InitOrUpdateItemViewHolder(TItemViewsHolder newOrRecycled);
    }
}
