/*
 * An empty MonoBehaviour component that adds no behaviour of its own.
 */
using UnityEngine;
using Models;
using Utils;
using Events;
using Controllers;

namespace Controllers
{
	public class PlantController : MonoBehaviour
	{
	}
}
