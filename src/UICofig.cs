/*
 * Component whose Start and Update callbacks are empty; it adds no behaviour.
 */
using UnityEngine;

public class UICofig : MonoBehaviour
{

  void Start()
  {

  }

  void Update()
  {

  }
}
