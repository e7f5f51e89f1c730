/*
 * Handles Myket in-app purchases. Awake initialises the plugin and subscribes the success and
 * failure callbacks. payment records which product was chosen and requests it, and SuccessPayment
 * turns that recorded index into a game unlock.
 */
using UnityEngine;
using MyketPlugin;

[System.Serializable]
public class Products
{

    public enum productType{
        Consumable,
        NonConsumable
    }

    public string id;

    public productType Type;
}




public class scPg : MonoBehaviour
{
    int selectedProductIndex;

    public Products[] products;
    int selectedIndex;

    public player _player;
    public CaveSaveController _cave;

    void Awake()
    {

        MyketIAB.init("YOUR_MYKET_PUBLIC_KEY");
        MyketIAB.purchaseSucceeded += SuccessPayment;
        MyketIAB.purchaseFailed += FiledPayment;

    }

    void Update()
    {
        
    }

    public void payment(int index)
    {
        // SuccessPayment reads this stored index, not the purchase it receives, so the index must
        // stay in range of products.
        selectedIndex = index;
        Products p = products[index];
        if(p.Type == Products.productType.Consumable)
        {
            MyketIAB.consumeProduct(p.id);
            MyketIAB.purchaseProduct(p.id);
            MyketIAB.consumeProduct(p.id);
        }
        else if(p.Type == Products.productType.NonConsumable)
        {
             MyketIAB.purchaseProduct(p.id);
        }
    }

    public void SuccessPayment(MyketPurchase product)
    {
        // Index 0 sets _cave.kale, which player.talkIq checks before IQ's main dialog. Index 1
        // sets paye. Both then call cavebody and bodyOK. Index 2 changes nothing.
        switch (selectedIndex)
        {
            case 0:
                  
                _cave.kale = 1;
                _cave.cavebody();
                StartCoroutine(_player._menu.bodyOK());
                break;
            case 1:
                _cave.paye = 1;
                _cave.cavebody();
                StartCoroutine(_player._menu.bodyOK());
                break;
            case 2:
                break;
        }
    }

    public void FiledPayment(string error)
    {

    }

}
