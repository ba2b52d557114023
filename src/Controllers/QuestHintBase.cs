/*
 * Base for quest hints. run resolves the injected UI controllers and hides both quest windows
 * before a subclass acts. Kind comes from an explicit string or, when that is empty, from the
 * quest target model.
 */
using UnityDI;
using UIControllers;
using Lazy;
using Models;

namespace Controllers {
    public abstract class QuestHintBase: Dependent, IQuestsHint {
        string kind;
        protected QuestTargetModel questTargetModel;

        public QuestHintBase(QuestTargetModel questTargetModel) : this() {
            this.questTargetModel = questTargetModel;
        }

        public QuestHintBase(string kind) {
            Kind = kind;
        }

        public QuestHintBase(){
        }

        [Dependency]
        public QuestOwnerUIController QuestOwnerUIController {
            private get; set;
        }

        [Dependency]
        public GlobalQuestsUIController GlobalQuestsUIController {
            private get; set;
        }

        public virtual void run() {
            // buildUp is forced first so the [Dependency] properties are set before they are read.
            buildUp.force();
            QuestOwnerUIController.hide();
            GlobalQuestsUIController.hide();
        }

        public virtual bool CanPerform {
            get { return true; }
        }

        public virtual string ShortDesc {
            get { return "help_bt"; } 
        }

        protected string Kind {
            get {
                // An empty or null kind falls back to questTargetModel.Kind, which needs the model
                // constructor to have been used.
                return string.IsNullOrEmpty(kind) ? questTargetModel.Kind : kind;
            }
            set {
                kind = value;
            }
        }
    }
}
