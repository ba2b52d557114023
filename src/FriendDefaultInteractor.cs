/*
 * Gives an object an interaction that does nothing: the tap and focus callbacks have empty bodies,
 * and both properties always return false.
 */
using UnityEngine;
using Controllers;
using Models;

public class FriendDefaultInteractor : IObjectInteractor 
{

    private IAbstractObjectController controller;
    /// <summary>
    /// Keeps the passed controller in a field without checking it for null.
    /// </summary>
    public FriendDefaultInteractor(IAbstractObjectController controller)
    {
        this.controller = controller;
    }
    public void OnTapped ()
    {

    }
    public void OnFocused ()
    {

    }
    public void OnLostFocus ()
    {

    }
    public bool KeepInFocus 
    {
        get 
        {
            return false;
        }
    }
    public bool Focusable
    {
        get
        {
            return false;
        }
    }
}
