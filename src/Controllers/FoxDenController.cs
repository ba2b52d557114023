/*
 * Specialises the building controller for the fox den: it registers itself in the IoC container on
 * Awake, realigns the fox after being placed, and on focus opens the fox's quest-owner icon when
 * that owner has any quests or stories, otherwise falling back to normal building focus.
 */
using IoC;
using Lazy;
using UIControllers;
using UnityEngine;
using Utils;

namespace Controllers
{
    public class FoxDenController : BuildingController
    {
        private LazyDependency<FoxController> _foxController = new LazyDependency<FoxController>();
        protected FoxController foxController { get { return _foxController.Force; } }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance<FoxDenController>(this);
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new FoxDenInteractor(this);
        }

        public override void place(Transform location, Grid.GridCell cell)
        {
            base.place(location, cell);

            // The fox is realigned to the den's new cell only when the dependency resolves to an
            // object.
            if (foxController != null) {
                foxController.align();
            }
        }

        public class FoxDenInteractor : BuildingInteractor<FoxDenController>
        {
            private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
            protected UserController userController { get { return _userController.Force; } }

            private LazyDependency<QuestOwnersListUIController> _questOwnersListUIController = new LazyDependency<QuestOwnersListUIController>();
            protected QuestOwnersListUIController questOwnersListUIController { get { return _questOwnersListUIController.Force; } }

            public FoxDenInteractor(FoxDenController controller) : base(controller)
            {
            }

            public override void OnFocused()
            {
                Models.QuestOwnerModel foxOwnerModel = userController.Model.getQuestOwnerByKind(FoxController.QuestOwnerKind);

                // For example, a count of 2 opens the fox's quests through its list icon, and a
                // count of 0 shows the usual building panels instead.
                if (foxOwnerModel.QuestAndStoriesCount > 0) {
                    questOwnersListUIController.getIconByOwner(foxOwnerModel).onClick(null);
                } else {
                    base.OnFocused();
                }
            }

        }
    }
}
