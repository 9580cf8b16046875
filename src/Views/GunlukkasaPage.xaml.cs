/*
 * Builds a page whose user picker is filled with two fixed demo entries and whose date editor
 * starts at the current local time; choosing a user pops up an alert showing the picker's selected
 * value.
 */
using DevExpress.Maui.Editors;
using JalvoNix.Models;
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace JalvoNix.Views;

public partial class GunlukkasaPage : ContentPage
{
    List<KullaniciListModel> kullaniciList;
    public GunlukkasaPage()
    {
        kullaniciList = new List<KullaniciListModel>();
        InitializeComponent();

        KullaniciListModel kullanici1 = new() { Id = 1, KullaniciAdi = "Demo Kullanıcı 1" };
        kullaniciList.Add(kullanici1);
        KullaniciListModel kullanici2 = new() { Id = 2, KullaniciAdi = "Demo Kullanıcı 2" };
        kullaniciList.Add(kullanici2);

        EdtKullanici.ItemsSource = kullaniciList;
        EdtTarih.Date = DateTime.Now;
    }

    private async void OnSelectedValue(object sender, EventArgs e)
    {
        // A null selection interpolates to an empty string, so the alert then shows no text.
        await DisplayAlert("Hata", $"{EdtKullanici.SelectedValue}", "OK");
    }

    private async void OnListeleClicked(object sender, EventArgs e)
    {

    }
}
