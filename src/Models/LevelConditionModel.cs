/*
 * Compares the player's level, read through UserController, with a required level.
 */
using Controllers;
using Lazy;

namespace Models
{
    /// <summary>
    /// Met once the player has reached Level.
    /// </summary>
    public class LevelConditionModel : ICondition
    {
        /// <summary>
        /// Resolved on first use, so nothing is looked up until Met is read.
        /// </summary>
        private LazyDependency<UserController> _userController = new LazyDependency<UserController>();
        protected UserController userController { get { return _userController.Force; } }

        public LevelConditionModel(int level)
        {
            Level = level;
        }

        public int Level { get; private set; }

        public bool Met
        {
            get
            {
                // Reaching the level exactly counts: a requirement of 5 is met at level 5.
                return userController.Model.Level >= Level;
            }
        }
    }
}
