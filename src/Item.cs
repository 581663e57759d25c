/*
 * Counts how many of one store item are held; Buy adds one and Consume removes one, each returning
 * whether it did so.
 */
using UnityEngine;

public class Item {

    int state, limit, costPrice;
    StoreManager.Currency currency;
    bool isConsumable;

    public Item(int state, int limit, bool isConsumable, StoreManager.Currency currency) {
        this.currency = currency;
        this.isConsumable = isConsumable;
        this.state = state;
        this.limit = limit;    
    }

    public int State {
        get { return state; }
    }

    public int Limit {
        get { return limit; }
    }
    
    public bool IsConsumable {
        get { return isConsumable; }
    }

    public StoreManager.Currency Currency {
        get { return currency; }
    }

    /// <summary>
    /// The constructor never sets this, so it reads 0 until assigned.
    /// </summary>
    public int CostPrice {
        get { return costPrice; }
        set { costPrice = value; }
    }

    public bool Buy() {
        // Consumables have no cap, while others stop at limit, so with limit 1 the second Buy
        // returns false.
        if((!isConsumable && state < limit) || isConsumable) {
            state++;
            return true;    
        }
        else {
            return false;
        }
    }

    public bool Consume() {
        // Fails for non-consumables and at zero, so state never goes negative here.
        if(isConsumable && state > 0) {
            state--;
            return true;    
        }
        else {
            return false;
        }
    }
}
