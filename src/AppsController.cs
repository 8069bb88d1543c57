/*
 * Each of the three public methods hands one fixed store address to OtherGames on the static
 * CommunicationController.communicationController instance, one address per game.
 */
using UnityEngine;

public class AppsController : MonoBehaviour
{

	
	
	
	public void WhatAmI()
    {
        CommunicationController.communicationController.OtherGames("https://store.example/apps/what-riddles");
    }
    public void Snake()
    {
        CommunicationController.communicationController.OtherGames("https://store.example/apps/hangman");
    }
    public void Quiz()
    {
        CommunicationController.communicationController.OtherGames("https://store.example/apps/general-knowledge");
    }
}
