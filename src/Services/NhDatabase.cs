/*
 * Wraps one asynchronous SQLite connection over three tables and exposes read, save, delete and
 * clear operations for each. The constructor must finish creating the tables before any other
 * method runs. Saves and deletes on the OrtakdosyaModel table return a fresh row count and Miktar
 * total from GetOrtakdosyalistesayi. OnbellekurunModel rows are matched by barcode and
 * SevkfisiModel rows by Id. Two private classes receive the results of raw aggregate queries.
 */
using JalvoNix.Models;
using SQLite;
namespace JalvoNix.Services;

public class NhDatabase
{
    readonly SQLiteAsyncConnection _database;

    public NhDatabase(string dbPath)
    {
        // Each table creation is blocked on with Wait so that every table exists when the
        // constructor returns; the true argument stores DateTime values as ticks.
        _database = new SQLiteAsyncConnection(dbPath, true);
        _database.CreateTableAsync<OrtakdosyaModel>().Wait();
        _database.CreateTableAsync<SevkfisiModel>().Wait();
        _database.CreateTableAsync<OnbellekurunModel>().Wait();
    }

    public Task<List<OrtakdosyaModel>> GetOrtakdosyaItemsAsync()
    {
        return _database.Table<OrtakdosyaModel>().OrderByDescending(item => item.IslemTarihi).ToListAsync();
    }

    public Task<OrtakdosyaModel> GetOrtakdosyaItemAsync(int id)
    {
        return _database.Table<OrtakdosyaModel>().Where(i => i.Id == id).FirstOrDefaultAsync();
    }

    public async Task<OrtakdosyalistesayiModel> SaveOrtakdosyaItemAsync(OrtakdosyaModel newItem)
    {
        try
        {
            // A non-zero Id means the row is already stored, so it is updated as given without
            // merging.
            if (newItem.Id != 0)
            {
                await _database.UpdateAsync(newItem);
            }
            else
            {
                // A new row whose Stokid is already stored is merged into the stored row. With 3
                // stored and 2 added, Miktar becomes 5 and the newer IslemTarihi replaces the old
                // one, so each Stokid keeps one row.
                var existingItem = await _database.Table<OrtakdosyaModel>().FirstOrDefaultAsync(item => item.Stokid == newItem.Stokid);
                if (existingItem != null)
                {
                    existingItem.Miktar += newItem.Miktar;
                    existingItem.IslemTarihi = newItem.IslemTarihi;
                    await _database.UpdateAsync(existingItem);
                }
                else
                {
                    await _database.InsertAsync(newItem);
                }
            }

            return await GetOrtakdosyalistesayi();
        }
        catch (Exception ex)
        {
            // On any failure the user sees an alert and the caller gets a zero count and total
            // instead of an exception.
            await Application.Current.MainPage.DisplayAlert("Hata", "Sorgu hatası: " + ex.Message, "Tamam");
            return new OrtakdosyalistesayiModel { Sayi = 0, ListeToplam = 0 };
        }
    }

    public async Task<OrtakdosyalistesayiModel> DeleteOrtakdosyaItemAsync(OrtakdosyaModel item)
    {
        await _database.DeleteAsync(item);
        return await GetOrtakdosyalistesayi();
    }

    public async Task<OrtakdosyalistesayiModel> GetOrtakdosyalistesayi()
    {
        // Aggregates all rows; the aliases SAYI and TOPLAM are read into SayiToplamModel, and a
        // missing result row falls back to zeros.
        var query = "SELECT COUNT(*) AS SAYI, SUM(Miktar) AS TOPLAM FROM OrtakdosyaModel";
        var result = (await _database.QueryAsync<SayiToplamModel>(query)).FirstOrDefault();
        return new OrtakdosyalistesayiModel { Sayi = result?.Sayi ?? 0, ListeToplam = result?.Toplam ?? 0 };
    }

    public async Task<int> ClearTableOrtakdosyaAsync()
    {
        await _database.DeleteAllAsync<OrtakdosyaModel>();
        return 0;
    }

    public async Task<int> SaveOnbellekurunItemAsync(OnbellekurunModel newItem)
    {
        // Null or empty barcodes are ignored and return 0.
        if (!string.IsNullOrEmpty(newItem.Barkod))
        {
            var existingItem = await _database.Table<OnbellekurunModel>().FirstOrDefaultAsync(item => item.Barkod == newItem.Barkod);
            // A Stokid of -1 removes the cached row for that barcode. Otherwise only a barcode not
            // yet cached is inserted, and an already cached barcode is left unchanged with 0
            // returned.
            if (newItem.Stokid == -1 && existingItem != null)
            {
                await _database.DeleteAsync(existingItem);
            }
            else if (newItem.Stokid != -1 && existingItem == null)
            {
                return await _database.InsertAsync(newItem);
            }
        }
        return 0;
    }

    public async Task<int> ClearTableOnbellekurunAsync()
    {
        await _database.DeleteAllAsync<OnbellekurunModel>();
        return 0;
    }

    public async Task<int> GetOnbellekurunVersiyon()
    {
        var query = "SELECT max(Versiyon) AS Versiyon FROM OnbellekurunModel";
        var result = (await _database.QueryAsync<SayiModel>(query)).FirstOrDefault();
        return result?.Versiyon ?? 0;
    }

    public async Task<int> GetOnbellekurunCount()
    {
        // Reuses SayiModel by aliasing the row count as Versiyon.
        var query = "SELECT Count(*) AS Versiyon FROM OnbellekurunModel";
        var result = (await _database.QueryAsync<SayiModel>(query)).FirstOrDefault();
        return result?.Versiyon ?? 0;
    }

    public async Task<OnbellekurunModel> GetOnbellekurunBarkodAsync(string barkod)
    {
        try
        {
            OnbellekurunModel item = null;
            item = await _database.Table<OnbellekurunModel>().Where(i => i.Barkod == barkod).FirstOrDefaultAsync();

            // A stored row whose barcode is blank or whitespace is treated as not found.
            if (item != null && !string.IsNullOrWhiteSpace(item.Barkod))
            {
                return item;
            }
            return null;
        }
        catch (Exception ex)
        {
            await Application.Current.MainPage.DisplayAlert("Hata", "Error fetching item by barkod: " + ex.Message, "Tamam");
            return null;
        }
    }

    public Task<List<SevkfisiModel>> GetSevkfisiItemsAsync()
    {
        return _database.Table<SevkfisiModel>().ToListAsync();
    }

    public Task<SevkfisiModel> GetSevkfisiItemAsync(int id)
    {
        return _database.Table<SevkfisiModel>().Where(i => i.Id == id).FirstOrDefaultAsync();
    }

    public Task<int> SaveSevkfisiItemAsync(SevkfisiModel item)
    {
        // Id 0 marks a new row to insert; any other Id updates the existing row.
        if (item.Id != 0)
        {
            return _database.UpdateAsync(item);
        }
        return _database.InsertAsync(item);
    }

    public Task<int> DeleteSevkfisiItemAsync(SevkfisiModel item)
    {
        return _database.DeleteAsync(item);
    }

    private class SayiModel
    {
        public int Versiyon { get; set; }
    }

    private class SayiToplamModel
    {
        public int Sayi { get; set; }

        public int Toplam { get; set; }
    }
}
