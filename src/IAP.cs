/// <summary>
/// In-app purchases, through the store's billing service.
/// </summary>
public class IAP {
    public static readonly IAP instance = new IAP();
    public string starterPackProduct = "starter_pack";

    public void RequestProduct(string product){
        Billing.RequestProduct(product);
    }
}
