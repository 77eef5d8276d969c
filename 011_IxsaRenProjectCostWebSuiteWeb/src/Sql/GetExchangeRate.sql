declare @ExchangeDate datetime, @ExchangeTime datetime;
exec [dbo].[pcwebGetExchangeRate] @CurrencyID, @RateTypeID, @TransactionDate, @ExchangeRate out, @ExchangeTableID out, @ExchangeDate out, @ExchangeTime out;
set @ExchangeDateTime = @ExchangeDate + @ExchangeTime;
