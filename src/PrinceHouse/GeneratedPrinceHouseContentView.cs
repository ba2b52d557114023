namespace PrinceHouse
{
    using System.Collections.Generic;

    using UIControllers;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Содержит логику отображения некоторого контента игрока (грейдов, зданий, комнат и т.д.) из списка.
    /// </summary>
    /// <typeparam name="TItemView">Тип контрола, отображающего 1 элемент списка.</typeparam>
    /// <typeparam name="TItemViewModel">Модель для контрола, отображающего 1 элемент списка.</typeparam>
    public abstract class GeneratedPrinceHouseContentView<TItemView, TItemViewModel> : PrinceHouseContentView
        where TItemView : Component
    {
        /// <summary>
        /// Фрейм - элемент списка, в нем будут отображаться элементы контента: грейды, например.
        /// </summary>
        public RectTransform itemsContainer;

        /// <summary>
        /// Прототип для одного элемента списка.
        /// </summary>
        public TItemView itemPrototype;

        /// <summary>
        /// Пул уже созданных элементов списка.
        /// </summary>
        private GameObjectsPool<TItemView> _itemsPool;

        /// <summary>
        /// Отображает конкретную единицу контента.
        /// </summary>
        /// <param name="item">View контрола отображения для нужного айтема.</param>
        /// <param name="model">Модель для этого контрола.</param>
        protected abstract void setItemModel(TItemView item, TItemViewModel model);

        private GameObjectsPool<TItemView> itemsPool
        {
            get
            {
                if (_itemsPool == null)
                {
                    // Created on first use, so itemPrototype must be assigned before the first
                    // call to displayItems.
                    _itemsPool = new GameObjectsPool<TItemView>(itemPrototype, null);
                }

                return _itemsPool;
            }
        }

        public void displayItems(List<TItemViewModel> models)
        {
            // Every active item is returned to the pool first, so each call redraws the list from
            // scratch and reuses the same objects.
            releasePoolElems();

            refreshItems(models);
            RowPainter repainter = GetComponentInChildren<RowPainter>();
            if (repainter != null)
            {
                repainter.repaint();
            }
        }

        protected virtual void refreshItems(List<TItemViewModel> itemViewModels)
        {
            for (int i = 0; i < itemViewModels.Count; i++)
            {
                var item = itemsPool.Get();

                item.gameObject.SetActive(true);

                if (item.transform.parent != itemsContainer)
                {
                    item.transform.SetParent(itemsContainer, false);
                }

                // The sibling index follows the model order, whatever order the pool hands the
                // items out in.
                item.transform.SetSiblingIndex(i);

                setItemModel(item, itemViewModels[i]);
            }
        }

        /// <summary>
        /// Сдает обратно в пул ненужные элементы.
        /// </summary>
        private void releasePoolElems()
        {
            // Inactive children are included in the search, but only active ones are released, so
            // items already back in the pool are not released twice.
            TItemView[] activeItems = GetComponentsInChildren<TItemView>(true);

            foreach (var item in activeItems)
            {
                if (item.gameObject.activeSelf)
                {
                    itemsPool.Release(item);
                }
            }
        }
    }
}
