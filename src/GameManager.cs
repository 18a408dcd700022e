/*
 * Awake reads the PlayerShip entry from the save XML and instantiates the Resources prefab
 * "Player/Ship_" plus that value, so a value of 3 loads "Player/Ship_3".
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private GameObject m_ship;
    private string playerShipPath;
	private XMLManager xmlManager = new XMLManager();


    void Awake()
    {
        playerShipPath = "Player/Ship_" + xmlManager.GetXmlValue(xmlManager.saveDataXmlPath, "SaveData", "PlayerShip");
        m_ship = Resources.Load<GameObject>(playerShipPath);
        Instantiate(m_ship);
    }

}
