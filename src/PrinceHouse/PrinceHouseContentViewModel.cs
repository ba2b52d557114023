namespace PrinceHouse
{
    /// <summary>
    /// Иерархия моделей для отображения разного контента.
    /// </summary>
    public abstract class PrinceHouseContentViewModel
    {
        /// <summary>
        /// Shared by every content view model. It is set once by the derived constructors.
        /// </summary>
        public string title;

         protected PrinceHouseContentViewModel(string title)
         {
             this.title = title;
         }
    }
}
