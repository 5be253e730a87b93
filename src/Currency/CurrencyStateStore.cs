/*
 * Contract pairing one load and one save of a CurrencyState, nothing else.
 */
namespace Renrebex.Currency {
    public interface CurrencyStateStore {
        CurrencyState LoadCurrencyState();
        void SaveCurrencyState(CurrencyState currencyState);
    }
}
