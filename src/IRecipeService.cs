/*
 * Lists, loads, saves and deletes recipes by name, with each recipe handled as a single string of
 * text.
 */
using System;
using EPInterface.Datas;
using System.Collections.Generic;
using System.ServiceModel;

namespace EPInterface
{
    [ServiceContract]
    public interface IRecipeService
    {
        [OperationContract]
        List<string> QueryRecipes();

        [OperationContract]
        string Load(String name);

        [OperationContract]
        void Save(String name, String recipe);

        [OperationContract]
        void Delete(String name);
    }
}
