/*
 * Shows or hides this button's game object, keeps the model from the latest display call, and on
 * click passes that model's quest kind to the onClick delegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestOwnerButtonPointerView : Controllers.LoggableBehaviour
{
    public QuestOwnerButtonPointerViewModel viewModel;
    public QuestOwnerButtonPointerOnClick onClick;

    //CONSTRUCTOR
    public QuestOwnerButtonPointerView()
    {
    }

    //INTERNAL UTILS
    public void display(QuestOwnerButtonPointerViewModel viewModel)
    {
        this.gameObject.SetActive(true);
        this.viewModel = viewModel;
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }


    //BUTTON PRESSED - INPUT
    public void onClickHandler()
    {
        // Reads whichever view model was last stored, by display or by direct assignment to the
        // public field.
        this.onClick(viewModel.questKind);
    }
}
